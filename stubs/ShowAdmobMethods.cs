// Stand-in for the AdMob ad service: a rewarded video is loaded at once, and a shown one counts as watched to
// the end, so the game's reward is paid.
using UnityEngine;

public class ShowAdmobMethods : MonoBehaviour
{
	public static ShowAdmobMethods instance;

	void Awake()
	{
		instance = this;
		GameManager.instance.isRewardedVideoAvailable = true;
	}

	public void ShowAdmobRewardedVideo()
	{
		Debug.Log("AdMob: rewarded video watched");
		PlayerPrefs.SetInt("_Earning", PlayerPrefs.GetInt("_Earning") + GameUtils.VIDEO_AD_REWARD);
		PlayerPrefs.Save();
		GameManager.instance.isVideoRewardEarned = true;
	}
}
