using UnityEngine;

public class BusManger : MonoBehaviour
{
    public GameObject[] Buses;
    
    private void Awake()
    {
        // Selected_Truck must be a valid index into Buses; an unset key reads 0, which shows the
        // first bus.
        Buses[PlayerPrefs.GetInt("Selected_Truck")].SetActive(true);
      

    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
