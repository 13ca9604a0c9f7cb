/*
 * Runs the end and pause screens of a level. OnEnable resets the time scale, the static timer and
 * the pause flag, subscribes GameFail_Method and GameSuccess to static events, and reads the level
 * number and its points from PlayerPrefs. FixedUpdate counts the timer and, the first time
 * GameConstants.GameIsOver is set, calls the fail or success handler depending on
 * GameConstants.GameFail. Both handlers show a dialog and freeze time with timeScale 0. The button
 * methods pause, resume, reload, advance or leave, clearing the static game-over flags before
 * loading because statics outlive a scene load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameCompleteScript : MonoBehaviour
{

    public GameObject nextButon;
    public GameObject GameComplete_dialog;
    public GameObject GameFail_Dialog;
    public GameObject parking;
    public GameObject pause_dialog;
    public bool gamecompleted;
    public bool gameFail;
    public GameObject controls;
    public GameObject pauseButton;
    public bool Repair;
    public Text Score;
    public Text Score2;
    public Text _time;

	public AudioListener listen;
    public int currentLevelPoints;
    public int currentLevel;
    string niceTime;
	public static float timer;
	public static bool flagtimerstop;
    public AudioListener MainCam;
    public AudioSource bgAudio;
	int incre;
	float tim;
    bool once= true;
    bool once1= true;
    void OnEnable()
    {
		Time.timeScale = 1;
		flagtimerstop = false;
		timer = 0;
		GameManager.instance.isGamePaused = false;
        // Each subscription is removed in OnDisable; a static event would otherwise keep calling
        // into this component after its scene is unloaded.
        GamePlay.Failed += GameFail_Method;
        CircularProgressBar.ParkSuccess += GameSuccess;
        currentLevel = PlayerPrefs.GetInt("Selected_Level");
        // The key carries the level number, so level 3 reads LevelPoints3; a missing key gives 0.
        currentLevelPoints = PlayerPrefs.GetInt("LevelPoints"+currentLevel);

    }

    void OnDisable()
    {
        GamePlay.Failed -= GameFail_Method;
        CircularProgressBar.ParkSuccess -= GameSuccess;
    }

    // Use this for initialization
    void Start()
    {
        // The inspector flags seed the static ones; with gamecompleted ticked, FixedUpdate ends
        // the level on its first step.
        GameConstants.GameIsOver = gamecompleted;
        GameConstants.GameFail = gameFail;
        once = true;
        Debug.Log(PlayerPrefs.GetInt("Selected_Level"));
        // From level 9 up the next button is destroyed, which GameSuccess checks for before using
        // it.
        if (PlayerPrefs.GetInt("Selected_Level")>= 9)
        {
            Destroy(nextButon);
        }
        // GameObject.Find only returns active objects, so these lookups give null if the objects
        // are inactive when Start runs.
        pauseButton = GameObject.Find("Pause_Button");
        controls = GameObject.Find("Controls");

    }
    void FixedUpdate()
    {
        // The level ends once, the first time GameIsOver is seen.
        if (GameConstants.GameIsOver && once)
        {
            once = false;
            if (GameConstants.GameFail) GameFail_Method(); else GameSuccess();
        }
		if(!GameManager.instance.isGamePaused)
			{
		// timer is static and is reset in OnEnable, so each level load starts it again at 0.
		// Inside FixedUpdate, Time.deltaTime returns the fixed step.
		if (!flagtimerstop)
			timer += Time.deltaTime;
		// For timer 125.4, minutes is 2 and seconds 5, shown as 2:05.
		int minutes = Mathf.FloorToInt(timer / 60.0f);
		int seconds = Mathf.FloorToInt(timer - minutes *60 );
		niceTime = string.Format("{0:0}:{1:00}",minutes, seconds);

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Pause();
        }
		}
    }
    void GameFail_Method()
    {
		bgAudio.enabled = false;
        Debug.Log("GameFail");
        controls.SetActive(false);
        GameFail_Dialog.SetActive(true);
        // The dialog is activated first, since GameObject.Find cannot see objects that are
        // inactive.
        Score = GameObject.Find("_Score").GetComponent<Text>();
        Score.text = currentLevelPoints.ToString();
        // At timeScale 0 Unity stops calling FixedUpdate, which also stops the timer.
        Time.timeScale = 0f;
    }

    public void GameSuccess()
    {
        Debug.Log("GameSuccess");
		PlayerPrefs.SetInt("_Earning",PlayerPrefs.GetInt("_Earning")+250);
        if (pauseButton != null)
        {
            pauseButton.SetActive(false);
            controls.SetActive(false);
        }
        // Only winning the highest unlocked level unlocks another: playing level 4 with 4 unlocked
        // raises it to 5, while replaying level 2 changes nothing.
        if(PlayerPrefs.GetInt("Selected_Level")==PlayerPrefs.GetInt("UnlockedLevels"))
        {
            // Start has destroyed the next button on the last level.
            if (nextButon != null)
                nextButon.SetActive(true);
            PlayerPrefs.SetInt("UnlockedLevels",PlayerPrefs.GetInt("UnlockedLevels")+1);
        }
        GameComplete_dialog.SetActive(true);
        Score = GameObject.Find("_Score").GetComponent<Text>();
        Score.text = PlayerPrefs.GetInt("_Earning").ToString();
        Score2 = GameObject.Find("levelearning").GetComponent<Text>();
        Score2.text ="250";
        _time = GameObject.Find("_Time").GetComponent<Text>();
        // niceTime is the string FixedUpdate last formatted.
        _time.text = niceTime;
        Time.timeScale = 0f;
        
    }


    public void Pause()
    {
		if(!GameManager.instance.isGamePaused)
		{
		GameManager.instance.isGamePaused=true;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic=true;
        AudioListener.volume = 0.0f;
        pauseButton.SetActive(false);
        // Time is slowed rather than stopped, so the scaled-time Invoke below still fires, after
        // 0.3 / 0.2 = 1.5 real seconds.
        Time.timeScale = 0.2f;
        controls.SetActive(false);
        pause_dialog.SetActive(true);
        Invoke("ShowPauseAd",0.3f);
		}
    }
    void ShowPauseAd()
    {
        ShowCharboostMethods.instance.showCharboostInterstitial("Pause");
    }

    public void Resume()
    {
		// Clears the flag that Pause sets and FixedUpdate checks.
		GameManager.instance.isGamePaused=false;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic = false;
        pauseButton.SetActive(true);
        AudioListener.volume = 1;
        // Restores the full time scale that Pause dropped to 0.2.
        Time.timeScale = 1;
        controls.SetActive(true);
        pause_dialog.SetActive(false);

    }
    public void Next()
    {
        // A NewCB value of 1 is moved to 2; other values stay as they are.
        if(PlayerPrefs.GetInt("NewCB")==1)
        {
            PlayerPrefs.SetInt("NewCB",2);
        }
        AudioListener.volume = 1;
		// The time scale is restored before the coroutine starts because GameSuccess left it at 0
		// and WaitForSeconds counts scaled time.
		Time.timeScale = 1;
        LoadingScreen46.show();
        StartCoroutine("Next_Wait");
       
        
    }
   
    public void Restart()
    {
        LoadingScreen46.show();
        AudioListener.volume = 1;
        GameConstants.GameIsOver = false;
        GameConstants.GameFail = false;
        // Time.timeScale is not touched here; OnEnable sets it back to 1 in the reloaded scene.
        Application.LoadLevel(Application.loadedLevel);
       
    }
    public void MainMenu()
    {
        LoadingScreen46.show();
        AudioListener.volume = 1;
        GameConstants.GameIsOver = false;
        GameConstants.GameFail = false;
        Application.LoadLevel("MainMenu");
        
    }
    public void FBLike()
    {
        PlayerPrefs.SetInt("rateopened", 3);
    }
    public void RateUs()
    {
        PlayerPrefs.SetInt("rateopened", 3);
    }

    public void ResetDown()
    {
        // once1 makes a held press set the reset flag only once, until ResetUp re-arms it.
        if (once1)
        {
            GameConstants.reset = true;
            once1 = false;
        }
    }
    public void ResetUp()
    {
        GameConstants.reset = false;
        once1 = true;
    }
    public void UnLockOk()
    {
       
    }
    public void UnlockedOk()
    {
       
    }
    /// <summary>
    /// Sets Repair here and in GameConstants two scaled seconds after being started.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(2.0f);
        Repair = true;
        GameConstants.Repair = Repair;
    }
    IEnumerator Restart_Wait()
    {
        yield return new WaitForSeconds(2.0f);
        Time.timeScale = 1;
        AudioListener.volume = 1;
        GameConstants.GameIsOver = false;
        GameConstants.GameFail = false;
        Application.LoadLevel(Application.loadedLevel);
    }
    IEnumerator Next_Wait()
    {
        yield return new WaitForSeconds(0);
        
		
        AudioListener.volume = 1;
        GameConstants.GameIsOver = false;
        GameConstants.GameFail = false;
        // Levels below 10 advance Selected_Level and reload the same scene, so level 9 saves 10
        // and reloads; level 10 goes to the main menu.
        if (PlayerPrefs.GetInt("Selected_Level") < 10)
        {
            PlayerPrefs.SetInt("Selected_Level", PlayerPrefs.GetInt("Selected_Level") + 1);
            Application.LoadLevel(Application.loadedLevel);
        }
        else
        {
            Application.LoadLevel("MainMenu");
            nextButon.SetActive(false);
        }
    }

}
