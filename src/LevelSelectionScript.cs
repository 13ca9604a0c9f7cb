/*
 * Builds the level-select screen and handles its button presses, with one component playing two
 * roles. On the object named "LevelSelection", Start walks its children, names each by index, adds
 * this component to buttons up to the stored unlocked index, and lays a lock copy over each later
 * button, plus a points text copy on every button. On any other object carrying the component,
 * Start wires its Button click to LevelSelect. LevelSelect stores the chosen index and loads
 * "MainGame" after a delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour {
	public GameObject[] Levels;
	private int levelNum;
	private int Level;
	private int Unlockedlevel;
	public GameObject lockImage;
	public Text _message;
	public Text points;
	public AudioSource audio;

	private float time;

	private bool once = true;

	private void OnEnable()
	{
		_message = GameObject.Find("_message").GetComponent<Text> ();
	}
	//-- Initial ------------------------------------------//
	void Start()
	{
		audio = transform.root.GetComponent<AudioSource> ();

		if (transform.name == "LevelSelection") {

			Unlockedlevel = PlayerPrefs.GetInt ("UnlockedLevels");
			lockImage.SetActive (false);

			levelNum = gameObject.transform.childCount;
			Levels = new GameObject[levelNum];

			for (int a = 0; a < levelNum; a++) {

				//--add level select script to unlocked level buttons-----------------------------------
				Levels [a] = gameObject.transform.GetChild (a).gameObject;
				// The index name is what LevelSelect parses back with int.Parse.
				Levels [a].name = a.ToString ();

				// A stored value of 2 unlocks buttons 0, 1 and 2. A missing key reads as 0, so
				// only the first is unlocked.
				if (a <= Unlockedlevel) {
					Levels [a].AddComponent<LevelSelectionScript> ();
				}
				//--lockImage on locked level buttons-----------------------------------------
				if (a > Unlockedlevel) {
					GameObject lockI = Instantiate (lockImage);
					lockI.transform.SetParent (Levels [a].transform);
					lockI.transform.localScale = Vector3.one;
					lockI.AddComponent<LevelSelectionScript>();
					lockI.GetComponent<LevelSelectionScript> ()._message = _message;
					lockI.name = "Lock";
					lockI.transform.localPosition = lockImage.transform.localPosition;
					lockI.transform.localEulerAngles = lockImage.transform.localEulerAngles;
					lockI.SetActive (true);
				}

				//--Collected Points Text on LevelSelect Buttons-------------------------------
				GameObject points_ = Instantiate(points.gameObject);
				points_.transform.SetParent (Levels [a].transform);
				points_.transform.localScale = points.transform.localScale;

				points_.transform.localPosition = points.transform.localPosition;
				points_.transform.localEulerAngles = points.transform.localEulerAngles;
				points_.SetActive (true);
				// The template is hidden after the first pass, so later clones start inactive; the
				// SetActive(true) above is what shows them.
				points.gameObject.SetActive (false);
			} //end forLoop

		} else if(transform.gameObject.GetComponent<LevelSelectionScript>()!=null)
		{
			transform.gameObject.GetComponent<Button>().onClick.AddListener (() => {LevelSelect();});
		}

	}//initial

	public void imageOn() {
	}
	//-- Load Level --------------------------------------------//
	public void LevelSelect()
	{
		// The sound plays when "_SoundFX" is below 1, including when it is unset.
		if(PlayerPrefs.GetInt("_SoundFX") < 1)
		{
			audio.Play();
		}
		if(gameObject.name == "Lock") //locked levels
		{
			int lockno = int.Parse(transform.parent.name);
			once = true; GameConstants.levelTime = 3f;
			return;
		}
		Debug.Log ("pressed");
		int gameObjectNameInInteger =  int.Parse(gameObject.name); 
		Debug.Log(gameObjectNameInInteger);
		LoadingScreen46.show();
		PlayerPrefs.SetInt ("Selected_Level", gameObjectNameInInteger); // store level num to load for next time
		MainMenuScript.CurrentLevelNumber = 1;
        // The two-second delay lets the loading screen show before the scene switch.
        Invoke("load_MainGame", 2);
	}
    void load_MainGame()
    {
        Application.LoadLevel("MainGame");
    }
}
