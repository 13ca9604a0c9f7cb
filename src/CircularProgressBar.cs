/*
 * Fills a radial Image from 0 to 1 over time seconds, restarting whenever it is enabled. When
 * full, it calls GameCompleteScript.GameSuccess once. Each step's increment is also written to
 * GameConstants.CircularProgress for other scripts to read.
 */
using UnityEngine;
using UnityEngine.UI;

public class CircularProgressBar : MonoBehaviour
{
    public delegate void GameCom();

    public static event GameCom ParkSuccess;

    public Image circularSilder;
    public float time;
    public bool gamecompleted;
    public GameCompleteScript script;
    // Use this for initialization
    void Awake()
    {
        
        circularSilder.fillAmount = 0;
		GameConstants.CircularProgress = 0f;
        circularSilder.enabled = true;
        
    }
    void OnEnable()
    {

        circularSilder.fillAmount = 0;
		GameConstants.CircularProgress = 0f;
        circularSilder.enabled = true;

    }

	void FixedUpdate () {
        GameConstants.time = Time.fixedDeltaTime;
        // With time 3 and a fixed step of 0.02 s, each step adds about 0.0067, so the bar is full
        // after 150 steps, or 3 seconds of game time.
        GameConstants.CircularProgress= Time.fixedDeltaTime / time;
		circularSilder.fillAmount += GameConstants.CircularProgress;
        // The bar is switched off once it has reported success, so it reports only once.
        if (circularSilder.fillAmount >= 1 && circularSilder.enabled)
        {
			script.GameSuccess();
            circularSilder.enabled = false;
        }
    }
}
