using UnityEngine;

public class AntiAliasingCheck : MonoBehaviour
{
    private bool once;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each click flips once, so two clicks leave it as it was.
    /// </summary>
    public void OnClick()
    {
        if (once)
        {
            once = false;            
        }
        else
        {
            once =  true;            
        }
    }
}
