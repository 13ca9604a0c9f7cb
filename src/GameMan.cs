/*
 * Sets up a level when the scene wakes: it activates the truck and the Levels child chosen in
 * PlayerPrefs, or in the test fields when test_mode is on, and sets GameConstants.GameTime. When
 * GameConstants.Hit_Target turns true, it hides the canvas and sets a vertical input. About 1.6 s
 * later it shows the canvas again and sets GameIsOver, which GameCompleteScript acts on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class GameMan : MonoBehaviour
{
    public GameObject[] Trucks;
    public GameObject Level;
	public GameObject Spawn_point;
	public GameObject Active_Truck;
    public GameObject spawn;
    public GameObject Canvas;
    bool once;
    public bool test_mode; public int TestLevel, TestVehicle;
    public AudioSource bgSound;
    public Text First_message;
    void OnEnable()
    {
     
    }
    void Turn_Off()
    {
        First_message.gameObject.SetActive(false);
    }
    void Awake()
    {
        LoadingScreen46.hide();
		once = false;
		if (test_mode)
		{
			PlayerPrefs.SetInt ("Selected_Truck", TestVehicle);
			PlayerPrefs.SetInt ("Selected_Level", TestLevel);
		}

        // PlayerPrefs.GetInt returns 0 for a missing key, so truck 0 and level 0 are the defaults;
        // the stored values must be valid indices.
        Trucks[PlayerPrefs.GetInt("Selected_Truck")].SetActive(true);
        if (PlayerPrefs.GetInt("Selected_Level") < 2)
        {
            GameConstants.GameTime = 3.5f;
        }
        else
        {
            // Levels 0 and 1 get 3.5; level 5 gets 7.
            GameConstants.GameTime = PlayerPrefs.GetInt("Selected_Level") + 2;
        }
        Level = GameObject.Find("Levels");
        // Children of Levels are indexed by level number.
        Level.transform.GetChild(PlayerPrefs.GetInt("Selected_Level")).gameObject.SetActive(true);

		Active_Truck = Trucks[PlayerPrefs.GetInt("Selected_Truck")];
    }
  
    void FixedUpdate()
    {
        if (GameConstants.Hit_Target && !once)
        {
			once = true;
            Canvas.GetComponent<Canvas>().enabled = false;
            StartCoroutine("GameOver");
			CrossPlatformInputManager.SetAxis ("Vertical", 0.5f);
			PlayerPrefs.SetFloat ("steer", 0);

        }
    }

    /// <summary>
    /// This waits 0.1 s, and GameOver1 adds another 1.5 s, both in scaled time.
    /// </summary>
    IEnumerator GameOver()
    {
        yield return new WaitForSeconds(0.1f);
        StartCoroutine("GameOver1");

    }
    IEnumerator GameOver1()
    {
        yield return new WaitForSeconds(1.5f);
        Canvas.GetComponent<Canvas>().enabled = true;
        GameConstants.GameIsOver = true;
    }
    void OnTriggerEnter(Collider col)
    {
        
    }
    void OnTriggerStay(Collider col)
    {
       

    }
    void OnTriggerExit(Collider col)
    {
      
    }
}
