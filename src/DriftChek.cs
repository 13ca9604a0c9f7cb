/*
 * Turns changes in GameConstants.DriftAmount into a drift count shown on the Drift text. Three
 * seconds after a run of changes starts, it adds that count to GameConstants.FinalDriftAmount and
 * sets the animator's play flag. Half a second later it hides the popup and shows the banked
 * total.
 */
using UnityEngine;
using UnityEngine.UI;

public class DriftChek : MonoBehaviour {
    private int _score;
    private int curScore;
    public Text Drift;
    public Text _driftScore;
    public Collider col;

    public GameObject congratz;
    public GameObject NewLevelUnlocked;
    public Animator anim;
	// Use this for initialization
	void OnEnable () {
		GameConstants.DriftAmount = 0;
		GameConstants.FinalDriftAmount = 0;
        curScore = 0;
	}
    void Start() {
        Drift.enabled = false;
        anim.SetBool("play", false);
        _driftScore.text = GameConstants.DriftAmount.ToString();
       
    }

	// Update is called once per frame
	void Update () {
        if (_score != GameConstants.DriftAmount)
        {
            _score = GameConstants.DriftAmount;
            curScore++;
            Drift.enabled = true;
            Drift.text =curScore.ToString();
            // Each change schedules another Score_check, but the first one to fire cancels the
            // rest: changes at 0, 1 and 2 s give curScore 3, banked once at 3 s.
            Invoke("Score_check", 3);
        }
	}
    void Score_check()
    {
		GameConstants.FinalDriftAmount += curScore;
        curScore = 0;
        anim.SetBool("play",true);
        _score = GameConstants.DriftAmount;
        CancelInvoke("Score_check");
        Invoke("FinaleScore", 0.5f);
    }
    void FinaleScore()
    {
        CancelInvoke("FinaleScore");
        anim.SetBool("play", false);
        Drift.enabled = false;
		_driftScore.text = GameConstants.FinalDriftAmount.ToString();
    }
   

}
