/*
 * Each time the object is enabled it shows the saved earnings and one of the first four
 * backgrounds at random, then hides that background again when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GenerateRandomBackGround : MonoBehaviour {
    public GameObject[] Backgrounds;
    GameObject bg;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnEnable()
    {
        Text cash = GameObject.Find("Money").GetComponent<Text>();
        cash.text=PlayerPrefs.GetInt("_Earning").ToString();
        // The integer overload excludes its upper bound, so index is 0 to 3.
        int	index=Random.Range(0,4);
        bg = Backgrounds[index];
        bg.SetActive(true);

    }
    void OnDisable()
    {
        bg.SetActive(false);
    }
}
