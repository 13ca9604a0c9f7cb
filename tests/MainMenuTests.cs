/*
 * Exercises the main menu through its button methods. Each test starts the game on emptied
 * in-memory prefs, calls MainMenuScript, CarsTunningScript and CarUpdateScript methods by name,
 * moves time on with wait, and checks active objects, shown texts and stored PlayerPrefs,
 * including the PlayerPrefsX arrays and bools. Popups and level loads are timed, so several tests
 * check just before and just after the expected moment.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : Game
{
	[Fact]
	public void FirstStartWritesTheDefaults()
	{
		Start();
		// On an empty store Start writes every default: 500 coins, the four forward speeds 40, 55,
		// 70 and 85, a price of 500 for each speed level, the video offer, the first-play mark and
		// the start time, and truck 0 owned.
		Assert.True(PlayerPrefsX.GetBool("Paid"));
		Assert.Equal(500, PlayerPrefs.GetInt("_Earning"));
		Assert.Equal(new[] { 40f, 55f, 70f, 85f }, PlayerPrefsX.GetFloatArray("carforwardspeed"));
		Assert.Equal(new[] { 500, 500, 500, 500 }, PlayerPrefsX.GetIntArray("carspeedlevelprice"));
		Assert.Equal(1, PlayerPrefs.GetInt("watchvideo"));
		Assert.Equal(1, PlayerPrefs.GetInt("firstplay"));
		Assert.True(PlayerPrefs.HasKey("time"));
		Assert.True(PlayerPrefsX.GetBool("_VehicleLock0"));
		Assert.True(Get("Control0").activeSelf && Get("SoundFX0").activeSelf && Get("Music0").activeSelf && Get("Truck0").activeSelf);
		Assert.Equal("500", Text("Money"));
	}

	/// <summary>
	/// With the last time stored 25 hours back the video offer is on again (1); at 23 hours it
	/// stays off (0), so the limit lies between.
	/// </summary>
	[Theory]
	[InlineData(25, 1)]
	[InlineData(23, 0)]
	public void ALaterStartShowsTheSavedChoicesAndOffersTheVideoAgainAfterADay(int hoursAway, int watchVideo)
	{
		PlayerPrefsX.SetBool("Paid", true);
		// The time is stored as the string of DateTime.ToBinary.
		PlayerPrefs.SetString("time", DateTime.Now.AddHours(-hoursAway).ToBinary().ToString());
		PlayerPrefs.SetInt("_Control", 2);
		PlayerPrefs.SetInt("Selected_Truck", 2);
		Start();
		Assert.Equal(watchVideo, PlayerPrefs.GetInt("watchvideo"));
		Assert.True(Get("Control2").activeSelf && Get("Truck2").activeSelf);
		Assert.False(Get("Control0").activeSelf || Get("Truck0").activeSelf);
		// A garage round trip keeps the stored truck 2.
		Do("call MainMenuScript.MainMenu_to_TruckSelection", "call MainMenuScript.TruckSelection_to_MainMenu");
		Assert.Equal(2, PlayerPrefs.GetInt("Selected_Truck"));
	}

	[Fact]
	public void MenuButtonsSwitchCanvases()
	{
		Start();
		Do("call MainMenuScript.MainMenu_to_TruckSelection");
		Assert.True(Active("TruckSelection_Canvas") && Active("watchvideo"));
		Assert.False(Active("MainMenu_Canvas"));
		Do("call MainMenuScript.Garage_to_LevelSelection");
		// Garage_to_LevelSelection does nothing while the watch-video popup that TruckSelection
		// opened is still up: no loading screen, no level selection.
		Assert.False(LoadingScreen46.shown || Active("LevelSelection_Canvas"));
		// After the popup is closed and 1.6 s have passed, the garage buttons work again.
		Do("call MainMenuScript.Close_Watchvideo_ad", "wait 1.6", "call MainMenuScript.TruckSelection_to_CarTuning");
		Assert.True(Active("CarTuning_Canvas") && Active("arrow"));
		Do("call MainMenuScript.CarTuning_to_LevelSelection");
		Assert.True(Active("LevelSelection_Canvas"));
		Do("call MainMenuScript.LevelSelection_to_MainMenu", "call MainMenuScript.MainMenu_to_Settings");
		Assert.True(Active("Settings_Canvas"));
		Do("call MainMenuScript.Settings_to_MainMenu");
		Assert.True(Active("MainMenu_Canvas"));
		Assert.False(Active("Settings_Canvas") || Active("LevelSelection_Canvas") || Active("CarTuning_Canvas") || Active("TruckSelection_Canvas"));
	}

	[Fact]
	public void BackKeyOpensTheQuitPopupOnTheMainMenuAndStepsBackElsewhere()
	{
		Start();
		Do("key Escape");
		Assert.True(Active("QuitPopup"));
		// On the main menu Escape opens the quit popup; the quit interstitial follows within 0.25
		// s.
		Assert.DoesNotContain("Interstitial", Output);
		Do("wait 0.25");
		Assert.Contains("Interstitial: Quit", Output);
		Do("call MainMenuScript.NOButtoonClick");
		Assert.False(Active("QuitPopup"));

		// Away from the main menu Escape steps back one screen: tuning to the garage, the garage
		// to the main menu, with no quit popup.
		Do("call MainMenuScript.MainMenu_to_TruckSelection", "call MainMenuScript.TruckSelection_to_CarTuning", "key Escape");
		Assert.True(Active("TruckSelection_Canvas"));
		Assert.False(Active("CarTuning_Canvas") || Active("QuitPopup"));
		Do("key Escape");
		Assert.True(Active("MainMenu_Canvas"));
		Assert.False(Active("QuitPopup"));
	}

	[Fact]
	public void YesQuitsAndSavesTheQuitTime()
	{
		Start();
		// The time is set to "0" so that the quit can be seen to write a new one.
		PlayerPrefs.SetString("time", "0");
		Do("call MainMenuScript.YesButtonClick");
		Assert.True(Engine.HasQuit);
		Assert.NotEqual("0", PlayerPrefs.GetString("time"));
	}

	[Fact]
	public void GarageBrowsingShowsLocksAndStopsAtBothEnds()
	{
		Start();
		// Left on the first truck stays on Truck0.
		Do("call MainMenuScript.MainMenu_to_TruckSelection", "call MainMenuScript.Left_Click");
		Assert.True(Active("Truck0"));
		Do("call MainMenuScript.Right_Click");
		Assert.True(Active("Truck1") && Active("Vehicle_Lock") && Active("Buy_btn"));
		Assert.False(Active("Truck0"));
		Assert.Equal("1000", Text("Price"));
		// The default of -1 tells a missing key apart from 0: browsing to the locked Truck1 keeps
		// the stored choice at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("Selected_Truck", -1));
		// Two more Right clicks reach Truck3 and hide the Right button; a further Right stays on
		// Truck3, and Left brings the button back on Truck2.
		Do("call MainMenuScript.Right_Click", "call MainMenuScript.Right_Click");
		Assert.False(Active("Right_Button"));
		Do("call MainMenuScript.Right_Click");
		Assert.True(Active("Truck3"));
		Do("call MainMenuScript.Left_Click");
		Assert.True(Active("Right_Button") && Active("Truck2"));
		// The stored 9 is overwritten: browsing back to the owned Truck0 stores 0, with no lock
		// and an empty price.
		PlayerPrefs.SetInt("Selected_Truck", 9);
		Do("call MainMenuScript.Left_Click", "call MainMenuScript.Left_Click");
		Assert.True(Active("Truck0"));
		Assert.False(Active("Vehicle_Lock"));
		Assert.Equal("", Text("Price"));
		Assert.Equal(0, PlayerPrefs.GetInt("Selected_Truck"));
	}

	[Fact]
	public void BuyingATruckTakesItsPriceAndMarksItOwned()
	{
		Start();
		PlayerPrefs.SetInt("_Earning", 1500);
		Do("call MainMenuScript.MainMenu_to_TruckSelection", "call MainMenuScript.Close_Watchvideo_ad", "wait 1.6");
		Do("call MainMenuScript.Right_Click", "call MainMenuScript.Vehicle_Lock_Click");
		Assert.True(Active("AreYouSure_Dialog"));
		Do("call MainMenuScript.Vehicle_Lock_Click_YES");
		// Truck1's price of 1000 is taken: 1500 - 1000 = 500.
		Assert.Equal(500, PlayerPrefs.GetInt("_Earning"));
		Assert.True(PlayerPrefsX.GetBool("_VehicleLock1"));
		Assert.False(Active("Vehicle_Lock") || Active("AreYouSure_Dialog"));
	}

	[Fact]
	public void NoAndTooFewCoinsCloseTheirDialogsAndFreeThePopupLockLater()
	{
		Start();
		PlayerPrefs.SetInt("_Earning", 1500);
		Do("call MainMenuScript.MainMenu_to_TruckSelection", "call MainMenuScript.Close_Watchvideo_ad", "wait 1.6");
		Do("call MainMenuScript.Right_Click", "call MainMenuScript.Vehicle_Lock_Click", "call MainMenuScript.Vehicle_Lock_Click_NO");
		// NO starts the close animation; the popup lock flag is still false at 1.1 s and free
		// again by 1.2 s.
		Assert.True(Get("AreYouSure_Dialog").GetComponent<Animator>().GetBool("popupopen"));
		Do("wait 1.1");
		Assert.False(MainMenuScript.flagpopup);
		Do("wait 0.1");
		Assert.True(MainMenuScript.flagpopup);
		Assert.False(Active("AreYouSure_Dialog") || Active("BlackBackground") || PlayerPrefsX.GetBool("_VehicleLock1"));
		Assert.Equal(1500, PlayerPrefs.GetInt("_Earning"));

		// The second Right_Click moves on to Truck2, which the test expects to cost more than the
		// 1500 coins, so the too-few-coins dialog opens instead of the question.
		Do("call MainMenuScript.Right_Click", "call MainMenuScript.Vehicle_Lock_Click");
		Assert.True(Active("Insufficient_Money"));
		Assert.False(Active("AreYouSure_Dialog"));
		Do("call MainMenuScript.Insufficient_OK", "wait 1.2");
		Assert.False(Active("Insufficient_Money"));
		Assert.True(MainMenuScript.flagpopup);
	}

	[Fact]
	public void SettingsCycleTheirOptionsAndGovernSound()
	{
		Start();
		AudioSource click = Get("ButtonSound").GetComponent<AudioSource>();
		// The control setting cycles 0, 1, 2 and back to 0, showing the matching control object.
		Do("call MainMenuScript.MainMenu_to_Settings", "call MainMenuScript.Settings_Control", "call MainMenuScript.Settings_Control");
		Assert.Equal(2, PlayerPrefs.GetInt("_Control"));
		Do("call MainMenuScript.Settings_Control");
		Assert.Equal(0, PlayerPrefs.GetInt("_Control"));
		Assert.True(Active("Control0"));
		Assert.False(Active("Control2"));

		Do("call MainMenuScript.Settings_Music");
		Assert.Equal(1, PlayerPrefs.GetInt("_Music"));
		Assert.True(Get("BackgroundMusic").GetComponent<AudioSource>().mute);
		Do("call MainMenuScript.Settings_Music");
		Assert.False(Get("BackgroundMusic").GetComponent<AudioSource>().mute);

		Do("call MainMenuScript.Settings_SoundFX");
		Assert.Equal(1, PlayerPrefs.GetInt("_SoundFX"));
		// With sound effects off (1) the click is not played on leaving the settings; turned back
		// on (0) it plays once.
		int clicks = click.playCount;
		Do("call MainMenuScript.Settings_to_MainMenu");
		Assert.Equal(clicks, click.playCount);
		Do("call MainMenuScript.MainMenu_to_Settings");
		Do("call MainMenuScript.Settings_SoundFX");
		Assert.Equal(0, PlayerPrefs.GetInt("_SoundFX"));
		Do("call MainMenuScript.Settings_to_MainMenu");
		Assert.Equal(clicks + 1, click.playCount);
	}

	[Fact]
	public void PopupsOpenOneAtATimeAndCloseAfterTheirAnimation()
	{
		Start();
		// Only the first popup opens: while one is up, the other two calls show nothing.
		Do("call MainMenuScript.Video_Not_Available", "call MainMenuScript.Watch_to_Unlock", "call MainMenuScript.Video_Quit_Before");
		Assert.True(Active("videonotavailble") && Active("BlackBackground"));
		Assert.False(Active("watchvideotounlock") || Active("videoquitbefore"));
		Do("call MainMenuScript.Close_Watchvideo_ad");
		Assert.True(Get("videonotavailble").GetComponent<Animator>().GetBool("popupopen"));
		// After closing, the black background is gone by 0.7 s and the popup itself by 1.5 s; only
		// then does another popup open.
		Do("wait 0.7");
		Assert.False(Active("BlackBackground"));
		Assert.True(Active("videonotavailble"));
		Do("wait 0.8");
		Assert.False(Active("videonotavailble"));
		Do("call MainMenuScript.Watch_to_Unlock");
		Assert.True(Active("watchvideotounlock"));
	}

	[Fact]
	public void ClosingAPopupWithWatchSetUnlocksTruckOne()
	{
		Start();
		// With _watch at 1, closing the popup on Truck1 unlocks it, so the lock and price go away.
		PlayerPrefs.SetInt("_watch", 1);
		Do("call MainMenuScript.MainMenu_to_TruckSelection", "call MainMenuScript.Right_Click", "call MainMenuScript.Close_Watchvideo_ad");
		Assert.True(PlayerPrefsX.GetBool("_VehicleLock1"));
		Assert.False(Active("Vehicle_Lock"));
		Assert.Equal("", Text("Price"));
	}

	[Fact]
	public void RewardedVideoPaysCoinsOrTheNotAvailablePopupOpens()
	{
		Start();
		GameManager.instance.isRewardedVideoAvailable = false;
		Do("call MainMenuScript.OnAddCurrencyButtonClicked");
		Assert.True(Active("videonotavailble"));
		// Without a video the not-available popup opens and the coins stay at 500.
		Assert.Equal(500, PlayerPrefs.GetInt("_Earning"));

		GameManager.instance.isRewardedVideoAvailable = true;
		Do("call MainMenuScript.OnAddCurrencyButtonClicked");
		// With a video the reward is paid at once, and the earned flag is cleared again; the shown
		// 750 means a reward of 250 on 500 coins.
		Assert.Equal(500 + GameUtils.VIDEO_AD_REWARD, PlayerPrefs.GetInt("_Earning"));
		Assert.True(Active("videowatchedsuccessfully"));
		Assert.False(GameManager.instance.isVideoRewardEarned);
		Assert.Equal("750", Text("Money"));
	}

	/// <summary>
	/// Each upgrade costs 500 of the 1000 coins and sets level 1 with a next price of 1000; for
	/// speed, the first forward speed goes from 40 to 43.
	/// </summary>
	[Theory]
	[InlineData("CarSpeedUpdation", "carforwardspeed", 43f, "carspeed", "Speedbutton", " 93 km/h")]
	[InlineData("CarBrakesUpdation", "carbrake", 1600f, "carbrake", "Brakebutton", " 1600 N")]
	[InlineData("CarHandlingUpdation", "cartirefriction", 1.17f, "carhandling", "Handlingbutton", " 1.17 Gs")]
	[InlineData("CarDamageUpdation", "cardamage", 2.4f, "cardamage", "Strengthbutton", " 2.4 U ts")]
	public void TuningUpgradeTakesCoinsAndRaisesTheStat(string upgrade, string stat, float value, string part, string button, string shown)
	{
		Start();
		PlayerPrefs.SetInt("_Earning", 1000);
		Do("call MainMenuScript.MainMenu_to_CarTunning", "wait 0.1");
		float bar = Get(part + "bar").transform.localScale.x, preview = Get("next" + part + "bar").transform.localScale.x;
		Do("call CarsTunningScript." + upgrade);
		Assert.Equal(500, PlayerPrefs.GetInt("_Earning"));
		Assert.Equal(value, PlayerPrefsX.GetFloatArray(stat)[0], 3);
		Assert.Equal(1, PlayerPrefsX.GetIntArray(part + "level")[0]);
		Assert.Equal(1000, PlayerPrefsX.GetIntArray(part + "levelprice")[0]);
		Assert.Equal(shown, Text(part + "text"));
		Assert.True(Get(part + "bar").transform.localScale.x > bar && Get("next" + part + "bar").transform.localScale.x > preview);
		// The bar's scale is stored in PlayerPrefsX under the part name plus "bar", so the shown
		// bar and the stored value must match exactly.
		Assert.Equal(PlayerPrefsX.GetFloatArray(part + "bar")[0], Get(part + "bar").transform.localScale.x);
		// The button is held at 0.83 and returns to 0.85 on ButtonUp, which also hides all three
		// anim objects.
		Assert.Equal(0.83f, Get(button).transform.localScale.x);
		Assert.True(Active("anim1"));
		Do("wait 0.5", "call CarsTunningScript.ButtonUp");
		Assert.False(Active("anim1") || Active("anim2") || Active("anim3"));
		Assert.Equal(0.85f, Get(button).transform.localScale.x);
	}

	[Fact]
	public void TuningStopsAtThePriceCapAndThenBlocksTheButtonsForAWhile()
	{
		Start();
		PlayerPrefs.SetInt("_Earning", 20000);
		Do("call MainMenuScript.MainMenu_to_CarTunning", "wait 0.1");
		// Six presses stop at level 5, the cap; the cost 7500 is 500 + 1000 + 1500 + 2000 + 2500,
		// the price rising 500 a level.
		for (int i = 0; i < 6; i++) Do("call CarsTunningScript.CarSpeedUpdation");
		Assert.Equal(5, PlayerPrefsX.GetIntArray("carspeedlevel")[0]);
		Assert.Equal(20000 - 7500, PlayerPrefs.GetInt("_Earning"));
		Assert.True(Active("watchvideo"));
		// After the capped press the other tuning buttons stay blocked: brakes are not raised at
		// once, but are after 3.5 s.
		Do("call CarsTunningScript.ButtonUp", "call CarsTunningScript.CarBrakesUpdation");
		Assert.Equal(0, PlayerPrefsX.GetIntArray("carbrakelevel")[0]);
		Do("wait 3.5", "call CarsTunningScript.CarBrakesUpdation");
		Assert.Equal(1, PlayerPrefsX.GetIntArray("carbrakelevel")[0]);
	}

	[Fact]
	public void TooFewCoinsForTuningOpensTheWatchVideoPopup()
	{
		Start();
		PlayerPrefs.SetInt("_Earning", 400);
		// 400 coins are less than the 500 price, so the watch-video popup opens and neither coins
		// nor level change.
		Do("call MainMenuScript.MainMenu_to_CarTunning", "wait 0.1", "call CarsTunningScript.CarDamageUpdation");
		Assert.True(Active("watchvideo") && Active("BlackBackground"));
		Assert.Equal(400, PlayerPrefs.GetInt("_Earning"));
		Assert.Equal(0, PlayerPrefsX.GetIntArray("cardamagelevel")[0]);
	}

	[Fact]
	public void LockedTrucksCannotBeTuned()
	{
		Start();
		Do("call MainMenuScript.MainMenu_to_TruckSelection", "call MainMenuScript.Right_Click", "call MainMenuScript.TruckSelection_to_CarTuning", "wait 0.1");
		// With the locked Truck1 shown, neither tuning raises anything: Truck1's speed level
		// (index 1) and its engine key _Enginelevelcar2 stay 0.
		Do("call CarsTunningScript.CarSpeedUpdation", "call CarUpdateScript.CarEngineUpdate");
		Assert.Equal(500, PlayerPrefs.GetInt("_Earning"));
		Assert.Equal(0, PlayerPrefsX.GetIntArray("carspeedlevel")[1]);
		Assert.Equal(0, PlayerPrefs.GetInt("_Enginelevelcar2"));

		// Tuning the stored selection, while the garage shows a locked truck, goes by the stored truck's lock.
		Get("CarsTunning").GetComponent<CarsTunningScript>().flagcheck = false;
		PlayerPrefs.SetInt("Selected_Truck", 0);
		PlayerPrefs.SetInt("_Earning", 1000);
		Do("call MainMenuScript.CarTuning_to_LevelSelection", "call MainMenuScript.LevelSelection_to_MainMenu", "call MainMenuScript.MainMenu_to_CarTunning", "wait 0.1");
		Do("call CarsTunningScript.CarSpeedUpdation");
		// Truck0's speed level (index 0) rises to 1.
		Assert.Equal(1, PlayerPrefsX.GetIntArray("carspeedlevel")[0]);
	}

	[Fact]
	public void EngineUpgradeRaisesTheLevelUntilFull()
	{
		Start();
		PlayerPrefs.SetInt("_Earning", 400);
		Do("call MainMenuScript.MainMenu_to_CarTunning", "call CarUpdateScript.CarEngineUpdate");
		// 400 coins are too few for the 500 engine upgrade, so neither level nor coins change.
		Assert.Equal(0, PlayerPrefs.GetInt("_Enginelevelcar1"));
		Assert.Equal(400, PlayerPrefs.GetInt("_Earning"));
		PlayerPrefs.SetInt("_Earning", 5000);
		Do("call CarUpdateScript.CarEngineUpdate");
		// Each upgrade adds 500 to the level for 500 coins: 5000 becomes 4500 with the bar at 0.6.
		Assert.Equal(500, PlayerPrefs.GetInt("_Enginelevelcar1"));
		Assert.Equal(4500, PlayerPrefs.GetInt("_Earning"));
		Assert.Equal(0.6f, Get("enginebarimage").transform.localScale.x, 3);
		for (int i = 0; i < 4; i++) Do("call CarUpdateScript.CarEngineUpdate");
		// Four more reach 2500 with the coins at 4500 - 2000 = 2500; the next call only shows
		// "Full updated", takes nothing and leaves the bar full at 1.
		Assert.Equal(2500, PlayerPrefs.GetInt("_Enginelevelcar1"));
		Do("call CarUpdateScript.CarEngineUpdate");
		Assert.Equal("Full updated", Text("enginetext"));
		Assert.Equal(2500, PlayerPrefs.GetInt("_Earning"));
		Assert.Equal(1f, Get("enginebarimage").transform.localScale.x, 3);
	}

	[Fact]
	public void UnlockedLevelsLoadTheLevelAndLockedOnesOnlyClick()
	{
		Start();
		PlayerPrefs.SetInt("UnlockedLevels", 2);
		Do("call MainMenuScript.MainMenu_to_LevelSelection", "wait 0.1");
		// With 2 unlocked, the buttons 3 to 9 carry a Lock child, so levels 0 to 2 are open.
		Assert.Equal(new[] { "3", "4", "5", "6", "7", "8", "9" }, Engine.Objects.Where(o => o.name == "Lock").Select(o => o.transform.parent.name));
		AudioSource click = Get("LevelSelection_Canvas").GetComponent<AudioSource>();
		// A locked button only plays the click: after 2.1 s the scene is still the main menu.
		Do("click Lock", "wait 2.1");
		Assert.Equal(1, click.playCount);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// An open button stores the level and shows the loading screen at once; the scene changes
		// exactly 2 s after the click.
		Do("click 2", "wait 1.9");
		Assert.Equal(2, PlayerPrefs.GetInt("Selected_Level"));
		Assert.True(LoadingScreen46.shown);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Do("wait 0.1");
		Assert.Equal("MainGame", Application.loadedLevelName);
	}

	[Fact]
	public void FreeRideLoadsTwoSecondsLater()
	{
		Start();
		// Free ride also loads 2 s after the call: still the menu at 1.9 s.
		Do("call MainMenuScript.MainMenu_to_FreeRide", "wait 1.9");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Do("wait 0.1");
		Assert.Equal("FreeRide", Application.loadedLevelName);
	}

	[Fact]
	public void RateAndMoreOpenTheStore()
	{
		Start();
		Do("call MainMenuScript.RateUs", "call MainMenuScript.More");
		// The stub prints each URL to standard output, which Game captures in Output.
		Assert.Contains("OpenURL: market://details?id=com.example.patrolgame", Output);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=Example+Games", Output);
	}
}
