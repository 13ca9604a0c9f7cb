/*
 * Drives the main menu scene by switching between the main menu, level selection, truck selection,
 * car tuning and settings canvases through SetActive. It keeps money, settings, the selected truck
 * and truck ownership in PlayerPrefs, using PlayerPrefsX for bools and arrays. Awake writes
 * default save data when the Paid flag is unset and turns the watch-video offer back on after 24
 * hours; Start then restores the saved settings and truck, and Update handles the Android back
 * key, video rewards and the money label. The static flagpopup is shared by the popup methods:
 * opening a guarded popup clears it, and a delayed close sets it again, so a second guarded popup
 * cannot open until the first has closed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

/// <summary>
/// Public fields are serialized by Unity and assigned in the inspector; the GameObject arrays must
/// hold as many entries as the indices saved for them in PlayerPrefs.
/// </summary>
public class MainMenuScript : MonoBehaviour {
	public GameObject LevelSelection_Canvas;
	public GameObject MainMenu_Canvas;
	public GameObject TruckSelection_Canvas;
	public GameObject Settings_Canvas;
	public GameObject CarTuning_Canvas;
	/// <summary>
	/// Controls, SoundFX and Music each hold one object per option; the settings methods keep
	/// exactly one of each active, at the index held in iControls, iSoundFX and iMusic.
	/// </summary>
	public GameObject[] All_Scenes;
	public GameObject[] Controls;
	public GameObject[] SoundFX;
	public GameObject[] Music;
	/// <summary>
	/// Index of the active Controls entry, saved under _Control; Settings_Control cycles it.
	/// </summary>
	public int iControls;
	public int iSoundFX;
	public int iMusic;
	public GameObject Canvas_camera;
	public GameObject Vehicle_Lock;
	public GameObject Vehicle_Select_Back;
	public GameObject Buy_btn;
	public GameObject[] Trucks;
	public GameObject[] carengineupdate;
	/// <summary>
	/// Purchase price per truck, indexed like Trucks and read with active as the index.
	/// </summary>
	public int[] _price;
	/// <summary>
	/// Index into Trucks of the truck being shown; Right_Click and Left_Click keep it within 0 to
	/// Trucks.Length - 1.
	/// </summary>
	public int active = 0;
	public Text price;
	public Text money;
	public Text VehicleSelectionMoney;
	public AudioSource bgSound;
	public AudioSource buttonSound;
	public AudioSource coinsound;
	public GameObject Right_Button;
	public GameObject Left_Button;
	/// <summary>
	/// Static copy of active, readable without a reference to this component.
	/// </summary>
	public static int activecar;
	public GameObject watchad;		//for popup watch ad to unlock
	public GameObject arrow;
	System.DateTime currentDate;
	System.DateTime oldDate;
	public Animator anim;
	//Rate Dialogs
	public GameObject RateDialog;
	public GameObject AreYouSure_Dialog;
	public GameObject Insufficient_Money;
	public GameObject PleaseRate;
	public GameObject BlackBackground;
	//PopUps
	public static int CurrentLevelNumber = 1;
	public GameObject watchvideo;
	public GameObject videowatchedsuccessfully;
	public GameObject videonotavailble;
	public GameObject videoquitbefore;
	public GameObject watchvideotounlock;
	public GameObject busunlocked;
	public GameObject popup;
	/// <summary>
	/// Static, so a popup left open keeps guarded popups and Garage_to_LevelSelection blocked even
	/// after a scene reload, until a close method sets it back to true.
	/// </summary>
	public static bool flagpopup = true;
	public Text _message;

	/// <summary>
	/// Default tuning values with one entry per truck index; Awake writes them to PlayerPrefs only
	/// while the Paid flag is unset.
	/// </summary>
	float[] CarbrakesArr = {1500f,2000f,2500f,3000f};
	float[] CarDamageArr = {2.5f,2f,1.5f,1f};
	float[] CarForwardSpeedArr = {40f,55f,70f,85f};
	float[] CarReverseSpeedArr = {5f,10f,15f,20f};
	float[] CarTireFrictionArr = {1.15f,1.25f,1.35f,1.45f};
	float[] CarAntiRollArr = {0.55f,0.65f,0.75f,0.85f};
	float[] CarSpeedBarArr = {0.25f,0.35f,0.6f,0.75f};
	float[] CarHandlingBarArr = {0.15f,0.25f,0.5f,0.65f};
	float[] CarBrakesBarArr = {0.2f,0.4f,0.65f,0.75f};
	float[] CarDamageBarArr = {0.3f,0.45f,0.6f,0.75f};

	/// <summary>
	/// Upgrade levels start at 0 for every truck, and every upgrade price starts at 500.
	/// </summary>
	int[] CarSpeedLevelArr = new int[]{0,0,0,0};
	int[] CarHandlingLevelArr = new int[]{0,0,0,0};
	int[] CarBrakesLevelArr = new int[]{0,0,0,0};
	int[] CarDamageLevelArr = new int[]{0,0,0,0};

	int[] CarSpeedLevelPriceArr = new int[]{500,500,500,500};
	int[] CarHandlingLevelPriceArr = new int[]{500,500,500,500};
	int[] CarBrakesLevelPriceArr = new int[]{500,500,500,500};
	int[] CarDamageLevelPriceArr = new int[]{500,500,500,500};

	/// <summary>
	/// flagcoins, earn and counter drive the coin count-up in Update. While flagcoins is set and
	/// counter is below 50, each frame adds one to _Earning until it reaches earn. For example,
	/// with counter at 40, ten frames later counter hits 50 and flagcoins is cleared, having added
	/// at most ten coins.
	/// </summary>
	bool once;
	bool flagcoins;
	int earn = 55;
	float counter = 55;

	void OnEnable()
	{
		// AudioListener.volume is global, so it is reset to full whenever this component is
		// enabled, and a lower value set elsewhere does not carry into the menu.
		AudioListener.volume = 1;
	}

	void Awake()
	{
		// Runs only while Paid is unset, then sets it, so the defaults below are written once and
		// later launches keep the saved progress.
		if(PlayerPrefsX.GetBool("Paid") == false)
		{
			PlayerPrefsX.SetBool("Paid",true);
			// Starting balance is 500.
			PlayerPrefs.SetInt("_Earning",500);

			// _watch at 0 marks the video unlock of truck 1 as not earned; watchvideo at 1 turns
			// the watch-video offer on; time is the reference moment for the 24-hour check below.
			PlayerPrefs.SetInt("_watch",0);
			PlayerPrefs.SetInt("watchvideo",1);
			PlayerPrefs.SetString("time",System.DateTime.Now.ToBinary().ToString());

			// firstplay makes TruckSelection_to_CarTuning show the arrow on the first visit only.
			PlayerPrefs.SetInt("firstplay",1);


			PlayerPrefsX.SetFloatArray("carforwardspeed",CarForwardSpeedArr);
			PlayerPrefsX.SetFloatArray("carreversespeed",CarReverseSpeedArr);
			PlayerPrefsX.SetFloatArray("carbrake",CarbrakesArr);
			PlayerPrefsX.SetFloatArray("cardamage",CarDamageArr);
			PlayerPrefsX.SetFloatArray("cartirefriction",CarTireFrictionArr);
			PlayerPrefsX.SetFloatArray("carantiroll",CarAntiRollArr);
			PlayerPrefsX.SetFloatArray("carspeedbar",CarSpeedBarArr);
			PlayerPrefsX.SetFloatArray("carbrakebar",CarBrakesBarArr);
			PlayerPrefsX.SetFloatArray("cardamagebar",CarDamageBarArr);
			PlayerPrefsX.SetFloatArray("carhandlingbar",CarHandlingBarArr);

			PlayerPrefsX.SetIntArray("carspeedlevel",CarSpeedLevelArr);	
			PlayerPrefsX.SetIntArray("carbrakelevel",CarBrakesLevelArr);	
			PlayerPrefsX.SetIntArray("cardamagelevel",CarDamageLevelArr);	
			PlayerPrefsX.SetIntArray("carhandlinglevel",CarHandlingLevelArr);

			PlayerPrefsX.SetIntArray("carspeedlevelprice",CarSpeedLevelPriceArr);
			PlayerPrefsX.SetIntArray("carbrakelevelprice",CarBrakesLevelPriceArr);
			PlayerPrefsX.SetIntArray("cardamagelevelprice",CarDamageLevelPriceArr);
			PlayerPrefsX.SetIntArray("carhandlinglevelprice",CarHandlingLevelPriceArr);

			// Save writes the defaults to storage at once rather than waiting for Unity's save on
			// quit.
			PlayerPrefs.Save();
		}

		currentDate = System.DateTime.Now;
		// time holds DateTime.ToBinary as a decimal string, written on first run and in
		// OnApplicationQuit. The first-run block above ensures the key exists before it is parsed.
		long temp = Convert.ToInt64(PlayerPrefs.GetString("time"));
		DateTime oldDate = DateTime.FromBinary(temp);
		print ("oldDate: " + oldDate);

		// Determine the difference in time
		TimeSpan difference = currentDate.Subtract(oldDate);
		print("Difference: " + difference);
		// A gap of more than 24 hours turns the watch-video offer back on: 25 hours passes and 23
		// does not. Shorter gaps leave watchvideo unchanged.
		if(difference.TotalHours > 24)
		{
			PlayerPrefs.SetInt("watchvideo",1);
			PlayerPrefs.Save();
		}
		else
		{
			print(difference.TotalHours);
		}

		LoadingScreen46.hide();

		// When the game asks for the next level, the menu opens straight on level selection. The
		// flag is cleared so that a later menu load starts on the main menu.
		if (GameManager.instance.IsNextLevelButtonClick) {
			GameManager.instance.IsNextLevelButtonClick = false;
			this.MainMenu_Canvas.SetActive (false);
			this.LevelSelection_Canvas.SetActive (true);
		}
	}

	// Use this for initialization
	void Start () 
	{
		print(PlayerPrefs.GetInt("_Earning").ToString());

		// Music index 0 means on and any higher index mutes bgSound, matching Settings_Music.
		if (PlayerPrefs.GetInt("_Music") > 0) {
			bgSound.mute = true;
		} 

		VehicleSelectionMoney.text = PlayerPrefs.GetInt ("_Earning").ToString ();

		Left_Button.SetActive(false);

		for (int i = 0; i < Trucks.Length; i++) {
			Trucks [i].SetActive (false);
		}

		// Truck 0 is always marked owned, so the first truck never needs buying.
		PlayerPrefsX.SetBool ("_VehicleLock" + 0, true);

		money.text = string.Empty + PlayerPrefs.GetInt ("_Earning").ToString ();

		iControls = PlayerPrefs.GetInt ("_Control");
		iSoundFX = PlayerPrefs.GetInt ("_SoundFX");
		iMusic = PlayerPrefs.GetInt ("_Music");

		// Start only switches on the saved entries and does not switch the others off.
		Music [iMusic].SetActive (true);
		SoundFX [iSoundFX].SetActive (true);
		Controls [iControls].SetActive (true);

		// Only the saved truck is shown after all trucks were hidden above, and browsing and
		// tuning start from it.
		active = PlayerPrefs.GetInt ("Selected_Truck");
		activecar = active;
		Trucks [PlayerPrefs.GetInt ("Selected_Truck")].SetActive (true);
	}
	void Update()
	{
		// The back key is handled only on Android.
		if (Application.platform == RuntimePlatform.Android && (Input.GetKeyDown (KeyCode.Escape))) {
			KeyBackClickImplementation ();
		}
		if(flagcoins)
		{
			// GameObject.Find runs every frame while the count-up is active and needs an active
			// object named Money.
			Text _money = GameObject.Find("Money").GetComponent<Text>();
			if(counter < 50)
			{
				// Coins are added only while the balance is below earn, so the count-up stops at
				// that total.
				if(PlayerPrefs.GetInt ("_Earning") < earn)
				{
					PlayerPrefs.SetInt ("_Earning",PlayerPrefs.GetInt ("_Earning") + 1);
					_money.text = PlayerPrefs.GetInt ("_Earning").ToString();
					PlayerPrefs.Save ();
				}
				counter++;

				if(counter == 50)
				{
					flagcoins = false;
				}
			}
		}

		// Shows the success popup once per reward and clears the flag so it is not shown again on
		// the next frame.
		if(GameManager.instance.isVideoRewardEarned){
			videowatchedsuccessfully.SetActive(true);
			money.text = string.Empty + PlayerPrefs.GetInt ("_Earning").ToString ();
			GameManager.instance.isVideoRewardEarned = false;
		}

		// The label is rewritten every frame, so any change to _Earning appears without an
		// explicit refresh.
		money.text = string.Empty + PlayerPrefs.GetInt ("_Earning").ToString ();
	}

	void FixedUpdate()
	{
		// Counts GameConstants.levelTime down by 0.005 per physics step, which at Unity's default
		// 0.02 s step is 0.25 per second.
		if(GameConstants.levelTime > 0)
		{
			GameConstants.levelTime -= 0.005f;
			once = true;
		}

		if(GameConstants.levelTime <= 0.2f && once)
		{
			once = false;
		}
	}

	public void OnAddCurrencyButtonClicked(){
		// Plays the rewarded video only when GameManager reports one ready, and shows the
		// not-available popup otherwise.
		if (GameManager.instance.isRewardedVideoAvailable) {
			ShowAdmobMethods.instance.ShowAdmobRewardedVideo();
		} else {
			videonotavailble.SetActive(true);
		}
	}

	public void MainMenu_to_FreeRide()
	{
		// A _SoundFX index of 0 means sounds are on; every button handler plays the click only
		// then.
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}

		LoadingScreen46.show();
		CurrentLevelNumber = 1;
		// The two-second delay lets the loading screen show before the scene loads. Invoke finds
		// load_FreeRide by its name string, so renaming the method breaks the load.
		Invoke("load_FreeRide",2f);
	}

	void load_FreeRide()
	{
		Application.LoadLevel ("FreeRide");
	}

	public void MainMenu_to_LevelSelection()
	{
		LoadingScreen46.show();
		MainMenu_Canvas.SetActive(false);
		LevelSelection_Canvas.SetActive (true);
		LoadingScreen46.hide();
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		CameraFade.StartAlphaFade(new Color(1,0.64f,0f), false, 0.35f, 0f);

		VehicleSelectionMoney.text = string.Empty + PlayerPrefs.GetInt ("_Earning").ToString ();
	}
	public void LevelSelection_to_MainMenu()
	{
		Text _money = GameObject.Find("Money").GetComponent<Text>();
		_money.text = PlayerPrefs.GetInt ("_Earning").ToString();
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}

		LevelSelection_Canvas.SetActive(false);
		CameraFade.StartAlphaFade(new Color(1,0.64f,0f), false, 0.35f, 0f);
		MainMenu_Canvas.SetActive(true);
	}
	public void LevelSelection_to_CarTunning()
	{
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		LevelSelection_Canvas.SetActive (false);
		CarTuning_Canvas.SetActive (true);
		CameraFade.StartAlphaFade(new Color(1,0.64f,0f), false, 0.35f, 0f);
	}
	public void Watch_btn_Click()
	{
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
	}
	public void Open_Watchvideo_ad()
	{
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		// Opens only if no other guarded popup is open, then claims flagpopup until
		// PopupsActiveFalse clears it.
		if(flagpopup)
		{
			watchvideo.SetActive (true);
			// Throughout this class, popups are shown with the popupclose trigger and dismissed
			// with popupopen, so the Animator controllers must keep those names.
			watchvideo.GetComponent<Animator> ().SetTrigger ("popupclose");
			BlackBackground.SetActive(true);
			flagpopup = false;
		}
	}
	public void ShowCoins()
	{
	}
	/// <summary>
	/// Plays the dismiss animation on whichever of the six video popups is active, then applies the
	/// truck 1 unlock if it was earned. The dark background hides after 0.7 s, and all popups
	/// deactivate after 1.5 s, which also sets flagpopup again.
	/// </summary>
	public void Close_Watchvideo_ad()
	{
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		if(watchvideo.activeSelf)
		{
			watchvideo.GetComponent<Animator>().SetTrigger("popupopen");
			// Resetting popupclose keeps a leftover show trigger from replaying when the popup is
			// next activated.
			watchvideo.GetComponent<Animator>().ResetTrigger("popupclose");
		}
		if(videowatchedsuccessfully.activeSelf)
		{
			videowatchedsuccessfully.GetComponent<Animator>().SetTrigger("popupopen");
			videowatchedsuccessfully.GetComponent<Animator>().ResetTrigger("popupclose");
		}
		if(videonotavailble.activeSelf)
		{
			videonotavailble.GetComponent<Animator>().SetTrigger("popupopen");
			videonotavailble.GetComponent<Animator>().ResetTrigger("popupclose");
		}
		if(videoquitbefore.activeSelf)
		{
			videoquitbefore.GetComponent<Animator>().SetTrigger("popupopen");
			videoquitbefore.GetComponent<Animator>().ResetTrigger("popupclose");
		}
		if(watchvideotounlock.activeSelf)
		{
			watchvideotounlock.GetComponent<Animator>().SetTrigger("popupopen");
			watchvideotounlock.GetComponent<Animator>().ResetTrigger("popupclose");
		}
		if(busunlocked.activeSelf)
		{
			busunlocked.GetComponent<Animator>().SetTrigger("popupopen");
			busunlocked.GetComponent<Animator>().ResetTrigger("popupclose");
		}
		Bus_Unlocked();
		Invoke("PopupsActiveFalse",1.5f);
		Invoke("HideBlackBg",0.7f);
	}
	public void HideBlackBg()
	{
		BlackBackground.SetActive(false);
	}
	/// <summary>
	/// Shared end of the video popups: it reopens the popup guard and deactivates all six popups,
	/// whichever one was shown.
	/// </summary>
	public void PopupsActiveFalse()
	{
		flagpopup = true;
		watchvideo.SetActive(false);
		videowatchedsuccessfully.SetActive(false);
		videonotavailble.SetActive(false);
		videoquitbefore.SetActive(false);
		watchvideotounlock.SetActive(false);
		busunlocked.SetActive(false);
	}
	public void Video_Watch_Successfully()
	{
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		if (flagpopup)
		{
			flagpopup = false;
			videowatchedsuccessfully.SetActive(true);
			videowatchedsuccessfully.GetComponent<Animator>().SetTrigger("popupclose");
			BlackBackground.SetActive(true);
		}
	}
	public void Video_Not_Available()
	{
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		if (flagpopup)
		{
			flagpopup = false;
			videonotavailble.SetActive(true);
			videonotavailble.GetComponent<Animator>().SetTrigger("popupclose");
			BlackBackground.SetActive(true);
		}
	}
	public void Video_Quit_Before()
	{
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		if (flagpopup)
		{
			flagpopup = false;
			videoquitbefore.SetActive(true);
			videoquitbefore.GetComponent<Animator>().SetTrigger("popupclose");
			BlackBackground.SetActive(true);
		}
	}
	/// <summary>
	/// When _watch is 1, marks truck 1 as owned and hides the lock, buy button and price, whichever
	/// truck is being shown.
	/// </summary>
	public void Bus_Unlocked()
	{
		if(PlayerPrefs.GetInt("_watch") == 1)
		{
			
			PlayerPrefsX.SetBool("_VehicleLock"+1,true);
			watchad.SetActive(false);


						// The lock was written as true just above, so the branch below always runs
						// and the price text ends up empty.
						price.text = string.Empty + _price[1];
			bool _lock = PlayerPrefsX.GetBool("_VehicleLock" + 1);
						if (_lock) {
							Vehicle_Lock.SetActive (false);
							Buy_btn.SetActive (false);
							price.text = string.Empty;
						
						}

		}
	}
	public void Watch_to_Unlock()
	{
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		if (flagpopup)
		{
			flagpopup = false;
			watchvideotounlock.SetActive(true);
			watchvideotounlock.GetComponent<Animator>().SetTrigger("popupclose");
			BlackBackground.SetActive(true);
		}
	}
	/// <summary>
	/// While the offer flag is on, the watch-video popup opens on entry, and its cleared flagpopup
	/// then holds Garage_to_LevelSelection until the popup closes.
	/// </summary>
	public void MainMenu_to_TruckSelection()
	{
		CurrentLevelNumber ++;
		if(PlayerPrefs.GetInt("watchvideo")>0)
		{
			Open_Watchvideo_ad ();
		}
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		LoadingScreen46.show();
		MainMenu_Canvas.SetActive(false);
		CameraFade.StartAlphaFade(new Color(1,0.64f,0f), false, 0.35f, 0f);
		Canvas_camera.SetActive (false);
		TruckSelection_Canvas.SetActive(true);
		LoadingScreen46.hide();
	}
	public void MainMenu_to_CarTunning()
	{
		CurrentLevelNumber ++;

		LoadingScreen46.show();
		MainMenu_Canvas.SetActive(false);
		CarTuning_Canvas.SetActive (true);
		CameraFade.StartAlphaFade(new Color(1,0.64f,0f), false, 0.35f, 0f);
		Canvas_camera.SetActive (false);
		LoadingScreen46.hide();

	}
	public void CarTunning_to_MainMenu()
	{
		Text _money = GameObject.Find("Money").GetComponent<Text>();
		_money.text = PlayerPrefs.GetInt ("_Earning").ToString();
		CurrentLevelNumber --;

		LoadingScreen46.show();
		MainMenu_Canvas.SetActive (true);
		CarTuning_Canvas.SetActive (false);
		CameraFade.StartAlphaFade(new Color(1,0.64f,0f), false, 0.35f, 0f);
		Canvas_camera.SetActive (false);
		LoadingScreen46.hide();
	}

	public void TruckSelection_to_MainMenu()
	{
		Text _money = GameObject.Find("Money").GetComponent<Text>();
		_money.text = PlayerPrefs.GetInt ("_Earning").ToString();
		CurrentLevelNumber --;
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		LoadingScreen46.show();
		TruckSelection_Canvas.SetActive(false);
		CameraFade.StartAlphaFade(new Color(1,0.64f,0f), false, 0.35f, 0f);
		Canvas_camera.SetActive (true);
		// Persists the shown truck as Selected_Truck so Start restores it on the next menu load.
		PlayerPrefs.SetInt ("Selected_Truck", active);
		PlayerPrefs.Save ();
		MainMenu_Canvas.SetActive(true);
		LoadingScreen46.hide();
	}
	public void MainMenu_to_Settings()
	{
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}

		CameraFade.StartAlphaFade(new Color(1,0.64f,0f), false, 0.35f, 0f);
		MainMenu_Canvas.SetActive (false);
		Settings_Canvas.SetActive (true);
	}
	public void Settings_to_MainMenu()
	{
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}

		CameraFade.StartAlphaFade(new Color(1,0.64f,0f), false, 0.35f, 0f);
		MainMenu_Canvas.SetActive (true);
		Settings_Canvas.SetActive (false);
	}
	public void Garage_to_LevelSelection()
	{
		// Leaving the garage waits while any popup is open.
		if(flagpopup)
		{
			LoadingScreen46.show();
			CurrentLevelNumber ++;
			TruckSelection_Canvas.SetActive (false);
			LevelSelection_Canvas.SetActive (true);
			LoadingScreen46.hide();
			if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
				buttonSound.Play ();
			}
			CameraFade.StartAlphaFade(new Color(1,0.64f,0f), false, 0.35f, 0f);
		}
	}

	public void LevelSelection_to_Garage()
	{
		LoadingScreen46.show();
		CurrentLevelNumber --;
		TruckSelection_Canvas.SetActive (true);
		LevelSelection_Canvas.SetActive (false);
		LoadingScreen46.hide();
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		CameraFade.StartAlphaFade(new Color(1,0.64f,0f), false, 0.35f, 0f);
	}
	public void TruckSelection_to_CarTuning()
	{
		CurrentLevelNumber ++;
		TruckSelection_Canvas.SetActive (false);
		CarTuning_Canvas.SetActive (true);
		// The arrow appears on the first visit to tuning only, because firstplay is cleared here.
		if (PlayerPrefs.GetInt ("firstplay") > 0) {
			arrow.SetActive (true);
			PlayerPrefs.SetInt ("firstplay", 0);
		}
		else
		{
			arrow.SetActive (false);
		}
		// The truck being shown becomes the selected truck whenever tuning is entered.
		PlayerPrefs.SetInt ("Selected_Truck", active);
		PlayerPrefs.Save ();
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		CameraFade.StartAlphaFade(new Color(1,0.64f,0f), false, 0.35f, 0f);
	}
	public void CarTuning_to_TruckSelection()
	{
		CurrentLevelNumber --;
		TruckSelection_Canvas.SetActive (true);
		CarTuning_Canvas.SetActive (false);
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		CameraFade.StartAlphaFade(new Color(1,0.64f,0f), false, 0.35f, 0f);
	}
	public void CarTuning_to_LevelSelection()
	{
		CurrentLevelNumber ++;

		CarTuning_Canvas.SetActive (false);
		LevelSelection_Canvas.SetActive (true);
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		CameraFade.StartAlphaFade(new Color(1,0.64f,0f), false, 0.35f, 0f);
	}

	public void Right_Click()
	{
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		CameraFade.StartAlphaFade (new Color(1,0.64f,0f,0.8f), false, 0.2f, 0f);

		// With four trucks and active at 2, all trucks are hidden and index 3 is shown, and
		// because 3 equals Length - 1 the right button hides. At the last index nothing moves.
		if (active < Trucks.Length - 1) {
			for (int i = 0; i < Trucks.Length; i++) {
				Trucks [i].SetActive (false);
			}
			active++;
			Trucks [active].SetActive (true);
			Left_Button.SetActive (true);
			activecar = active;
		}

		if (active == Trucks.Length - 1) {
			Right_Button.SetActive (false);

		} else {
			Left_Button.SetActive (true);
		}
		// Ownership is the _VehicleLock bool for the index. An owned truck becomes the selection,
		// written without Save, though Unity also writes PlayerPrefs on a normal quit. An unowned
		// truck shows its price, lock and buy button.
		bool _lock = PlayerPrefsX.GetBool ("_VehicleLock" + active.ToString ());
		if (_lock) {
			Vehicle_Lock.SetActive (false);
			Buy_btn.SetActive (false);
			price.text = string.Empty;
			watchad.SetActive (false);
			PlayerPrefs.SetInt ("Selected_Truck", active);
		} else {
			price.text = string.Empty + _price [active];
			Buy_btn.SetActive (true);
			Vehicle_Lock.SetActive (true);
		}
	}
	public void Left_Click()
	{
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		CameraFade.StartAlphaFade (new Color(1,0.64f,0f,0.8f), false, 0.2f, 0f);

		// At index 0 nothing moves, but the lock and price display below are still refreshed.
		if (active > 0) {
			for (int i = 0; i < Trucks.Length; i++) {
				Trucks [i].SetActive (false);
			}

			Right_Button.SetActive (true);
			active--;
			Trucks [active].SetActive (true);
			activecar = active;

		}
		// Same ownership handling as in Right_Click.
		bool _lock = PlayerPrefsX.GetBool ("_VehicleLock" + active.ToString ());
		if (_lock) {
			price.text = string.Empty;
			watchad.SetActive (false);
			Buy_btn.SetActive (false);
			Vehicle_Lock.SetActive (false);
			PlayerPrefs.SetInt ("Selected_Truck", active);
		} else {
			price.text = string.Empty + _price [active];
			Buy_btn.SetActive (true);
			Vehicle_Lock.SetActive (true);
		}
	}

	public void Settings_Control()
	{
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		// Cycles through the entries and wraps around: with three entries the index goes 0, 1, 2,
		// 0.
		for (int i = 0; i < Controls.Length; i++) {
			Controls [i].SetActive (false);
		}
		if (iControls < Controls.Length - 1) {
			iControls++;
			Controls [iControls].SetActive (true);
		} else {
			iControls = 0;
			Controls [iControls].SetActive (true);
		}
		PlayerPrefs.SetInt ("_Control", iControls);
	}
	public void Settings_SoundFX()
	{
		// The click is checked before the index changes, so it follows the setting from before
		// this press.
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		for (int i = 0; i < SoundFX.Length; i++) {
			SoundFX [i].SetActive (false);
		}
		if (iSoundFX < SoundFX.Length - 1) {
			iSoundFX++;
			SoundFX [iSoundFX].SetActive (true);
		} else {
			iSoundFX = 0;
			SoundFX [iSoundFX].SetActive (true);
		}
		// Saving the new index here makes later button clicks follow it at once.
		PlayerPrefs.SetInt ("_SoundFX", iSoundFX);
	}
	public void Settings_Music()
	{
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		for (int i = 0; i < Music.Length; i++) {
			Music [i].SetActive (false);
		}
		if (iMusic < Music.Length - 1) {
			iMusic++;
			Music [iMusic].SetActive (true);
		} else {
			iMusic = 0;
			Music [iMusic].SetActive (true);
		}
		PlayerPrefs.SetInt ("_Music", iMusic);

		// The two checks together mute bgSound for any nonzero index and unmute it at 0.
		if (PlayerPrefs.GetInt ("_Music") > 0) {
			bgSound.mute = true;
		} 
		if(PlayerPrefs.GetInt ("_Music") < 1){
			bgSound.mute = false;
		}
	}
	public void FBLike()
	{
	}
	public void RateUs()
	{
		// Opens a store listing through the market URL scheme, which the Android store app
		// handles.
		Application.OpenURL("market://details?id=com.example.patrolgame");
	}
	public void Vehicle_Lock_Click()
	{
		// The guard keeps the confirm and insufficient dialogs from opening twice. For example,
		// with 700 earned and a price of 500 the confirm dialog opens; with 400 the
		// insufficient-money dialog opens.
		if(flagpopup)
		{
			flagpopup = false;
			// Only affordability is checked here, not whether the vehicle is already owned.
			if (PlayerPrefs.GetInt ("_Earning") >= _price [active]){
				BlackBackground.SetActive(true);
				AreYouSure_Dialog.SetActive(true);
				AreYouSure_Dialog.GetComponent<Animator>().SetTrigger("popupclose");
			} else {
				BlackBackground.SetActive(true);
				Insufficient_Money.SetActive (true);
				Insufficient_Money.GetComponent<Animator>().SetTrigger("popupclose");
			}
		}


	}
	/// <summary>
	/// Deducts the price from _Earning, marks the active truck as owned and refreshes both money
	/// labels. money briefly shows a "$ " prefix until Update rewrites it without one on the next
	/// frame.
	/// </summary>
	public void Vehicle_Lock_Click_YES()
	{
		Vehicle_Lock.SetActive (false);
		Vehicle_Select_Back.SetActive (true);
		PlayerPrefs.SetInt ("_Earning", PlayerPrefs.GetInt ("_Earning") - _price [active]);
		PlayerPrefsX.SetBool ("_VehicleLock" + active.ToString (), true);
		money.text = "$ " + PlayerPrefs.GetInt ("_Earning").ToString();
		VehicleSelectionMoney.text = string.Empty + PlayerPrefs.GetInt ("_Earning").ToString ();
		watchad.SetActive (false);
		Buy_btn.SetActive (false);
		AreYouSure_Dialog.SetActive(false);
		flagpopup = true;
		AreYouSure_Dialog.GetComponent<Animator>().SetTrigger("popupopen");
		AreYouSure_Dialog.GetComponent<Animator>().ResetTrigger("popupclose");
		// Car_Purchase_Dialogs runs after 1.2 s to clear the dark background and the dialogs.
		Invoke ("Car_Purchase_Dialogs", 1.2f);

	}
	public void Vehicle_Lock_Click_NO()
	{
		AreYouSure_Dialog.GetComponent<Animator>().SetTrigger("popupopen");
		AreYouSure_Dialog.GetComponent<Animator>().ResetTrigger("popupclose");

		Invoke ("Car_Purchase_Dialogs", 1.2f);
	}
	/// <summary>
	/// Shared cleanup after the yes, no and insufficient paths: it hides both purchase dialogs and
	/// the background and reopens the popup guard.
	/// </summary>
	void Car_Purchase_Dialogs()
	{
		AreYouSure_Dialog.SetActive(false);
		flagpopup = true;
		BlackBackground.SetActive(false);
		Insufficient_Money.SetActive (false);
	}
	public void More()
	{
		if (PlayerPrefs.GetInt ("_SoundFX") < 1) {
			buttonSound.Play ();
		}
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
	}

	public void Insufficient_OK()
	{
		Insufficient_Money.GetComponent<Animator>().SetTrigger("popupopen");
		Insufficient_Money.GetComponent<Animator>().ResetTrigger("popupclose");

		Invoke ("Car_Purchase_Dialogs", 1.2f);
	}

	/// <summary>
	/// Reopens the popup guard and hides the rate prompt.
	/// </summary>
	public void Please_Rate_Ok()
	{
		
		flagpopup = true;
		PleaseRate.SetActive(false);
	}

	/// <summary>
	/// Waits three seconds, then switches to level selection and hides the loading screen. It runs
	/// only if started with StartCoroutine.
	/// </summary>
	IEnumerator Play_wait()
	{
		yield return new WaitForSeconds(3);
		MainMenu_Canvas.SetActive (false);
		LevelSelection_Canvas.SetActive (true);
		LoadingScreen46.hide ();
	}

	/// <summary>
	/// The checks run in this order with no else. Each handler activates a canvas whose check comes
	/// earlier, so one press moves back only one screen: tuning goes to truck selection, level
	/// selection to truck selection, and truck selection to the main menu.
	/// </summary>
	void KeyBackClickImplementation()
	{
		if(MainMenu_Canvas.activeSelf)
		{
			popup.SetActive(true);
			// Shows the quit prompt, then an interstitial 0.25 s later through ShowMonetizationAd,
			// found by name.
			Invoke("ShowMonetizationAd",0.25f);
		}
		if(TruckSelection_Canvas.activeSelf)
		{
			TruckSelection_to_MainMenu();
		}
		if(CarTuning_Canvas.activeSelf)
		{
			CarTuning_to_TruckSelection();
		}
		if(LevelSelection_Canvas.activeSelf)
		{
			LevelSelection_to_Garage();
		}
	}
	public void YesButtonClick()
	{
		Application.Quit();
	}
	public void NOButtoonClick()
	{
		popup.SetActive(false);
	}
	void OnApplicationQuit()
	{
		// Stores the quit time as the reference for Awake's 24-hour check. Apart from the
		// first-run write in Awake, this is the only place it is written.
		PlayerPrefs.SetString("time",System.DateTime.Now.ToBinary().ToString());
		print("Saving this date to prefs: " + System.DateTime.Now);
		
	}

	/// <summary>
	/// Called by name through Invoke from KeyBackClickImplementation, so the method name must stay
	/// as it is.
	/// </summary>
	void ShowMonetizationAd(){
		ShowCharboostMethods.instance.showCharboostInterstitial ("Quit");
	}
}
