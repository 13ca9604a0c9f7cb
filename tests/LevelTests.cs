/*
 * Plays the MainGame scene as a player reaches it. Play stores the truck and the unlocked count,
 * starts the game, opens level selection from the main menu, clicks the level's numbered button
 * and waits for the load. Each test then types drive, touch, wait, call, set and key commands
 * through Game and checks what is active, where objects stand and what PlayerPrefs hold. Timings
 * are asserted from both sides, for example not yet at 2.9 s but done by 3.1 s, so any change in a
 * delay shows up.
 */
using System;
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class LevelTests : Game
{
	/// <summary>From the main menu's level selection into the level, as a player gets there.</summary>
	static void Play(int level, int truck = 0, int unlocked = -1)
	{
		PlayerPrefs.SetInt("Selected_Truck", truck);
		Start();
		// A negative unlocked, the default, makes the level itself the unlocked count, so Play(5)
		// stores 5 and button 5 is open; it is stored after Start, so level selection sees this
		// value.
		PlayerPrefs.SetInt("UnlockedLevels", unlocked < 0 ? level : unlocked);
		// The 0.1 s wait lets the selection canvas come up before the click; 2 s is the load
		// delay, as UnlockedLevelsLoadTheLevelAndLockedOnesOnlyClick shows: still the menu at 1.9
		// s, MainGame at 2.0 s.
		Do("call MainMenuScript.MainMenu_to_LevelSelection", "wait 0.1", "click " + level, "wait 2");
		Assert.Equal("MainGame", Application.loadedLevelName);
	}

	static Vector3 Position(string name)
	{
		return GameObject.Find(name).transform.position;
	}

	/// <summary>
	/// Level 1 expects a game time of 3.5 with rain and level 5 expects 7 without; rain is checked
	/// in three places: the Rain object, the truck's fourth child and a skybox named RainySky.
	/// </summary>
	[Theory]
	[InlineData(1, 3.5f, true)]
	[InlineData(5, 7f, false)]
	public void LevelStartShowsTheSelectedTruckAtTheLevelsSpawnPoint(int level, float gameTime, bool rain)
	{
		Play(level, truck: 2);
		Assert.True(Active("Truck2") && Active("Level" + level) && Active("Stop"));
		Assert.False(Active("Truck0") || Active("Destination") || Active("ParkingImage") || Active("AnimatedCamera"));
		// Exact vector equality: the truck must stand exactly on the level's spawn point, not
		// merely near it.
		Assert.Equal(Position("Spawn" + level), Position("Truck2"));
		Assert.Equal(gameTime, GameConstants.GameTime);
		Assert.Equal(rain, Active("Rain"));
		Assert.Equal(rain, Get("Truck2").transform.GetChild(3).gameObject.activeSelf);
		Assert.Equal(rain, RenderSettings.skybox != null && RenderSettings.skybox.name == "RainySky");
	}

	[Fact]
	public void ReachingTheTargetHidesTheHudAndEndsTheLevel()
	{
		Play(0);
		Do("set GameConstants.Hit_Target true");
		Canvas hud = Get("Canvas").GetComponent<Canvas>();
		Assert.False(hud.enabled);
		Assert.Equal(0.5f, CrossPlatformInputManager.GetAxis("Vertical"));
		// The HUD stays hidden at 1.55 s and is back by 1.65 s along with the complete dialog;
		// later tests wait 1.7 s after Hit_Target for that reason.
		Do("wait 1.55");
		Assert.False(hud.enabled);
		Do("wait 0.1");
		Assert.True(hud.enabled);
		Assert.True(Active("GameComplete_dialog"));
	}

	[Fact]
	public void DrivingControlsSetTheAxesAndTurnTheNeedles()
	{
		Play(0);
		Do("wait 6");
		// After 6 s at rest the speed needle reads 310 to 311.5 degrees; one second of throttle
		// brings it down to 294 to 297, so a faster bus turns it to a lower z angle.
		Assert.InRange(Get("meter-pin").transform.eulerAngles.z, 310f, 311.5f);
		Do("call ButtonControlScript.AccelDown", "wait 1");
		Assert.Equal(1f, CrossPlatformInputManager.GetAxis("Vertical"));
		Assert.Equal(0.8f, Get("Accelerate").transform.localScale.x);
		Assert.InRange(Get("meter-pin").transform.eulerAngles.z, 294f, 297f);
		Do("call ButtonControlScript.AccedUp", "call ButtonControlScript.BrakeDown");
		Assert.Equal(-1f, CrossPlatformInputManager.GetAxis("Vertical"));
		// The truck's third child is on only while the brake is held: BrakeUp turns it off again.
		Assert.True(Get("Truck0").transform.GetChild(2).gameObject.activeSelf);
		Do("call ButtonControlScript.BrakeUp", "call ButtonControlScript.HandBrakeDown");
		Assert.False(Get("Truck0").transform.GetChild(2).gameObject.activeSelf);
		Assert.Equal(1f, CrossPlatformInputManager.GetAxis("Jump"));
		Do("call ButtonControlScript.HandBrakeUp", "call ButtonControlScript.LeftButton_Down");
		Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Jump"));
		Assert.Equal(-1f, GameConstants.steering);
		// Held buttons shrink from a scale of 2 to 1.8 and return on release, as the Accelerate
		// button goes to 0.8.
		Assert.Equal(1.8f, Get("Left").transform.localScale.x);
		Do("call ButtonControlScript.LeftButton_Up", "call ButtonControlScript.RightButton_Down");
		Assert.Equal(1f, GameConstants.steering);
		Assert.Equal(2f, Get("Left").transform.localScale.x);
		Do("call ButtonControlScript.RightButton_Up", "call ButtonControlScript.CamDown");
		Assert.Equal(0f, GameConstants.steering);
		Assert.True(GameConstants.cam);
		Do("call ButtonControlScript.CamUp");
		Assert.False(GameConstants.cam);
	}

	[Fact]
	public void TheRouteBoardsAtTheStopUnloadsAtTheDestinationAndWins()
	{
		Play(0);
		// 3.1 s of standing in the parking starts the boarding: the animated camera replaces the
		// main camera and the controls, and the Parking zone is no longer found as active.
		Do("drive Parking", "wait 3.1");
		Assert.True(Active("AnimatedCamera"));
		Assert.False(Active("Controls") || Active("Main Camera"));
		Assert.Null(GameObject.Find("Parking"));
		Vector3 start = Position("Passenger1");
		Do("wait 1");
		// In one second the first passenger must come more than 0.9 closer to the truck, so
		// passengers walk toward it on their own.
		Assert.True((Position("Passenger1") - Position("Truck0")).magnitude < (start - Position("Truck0")).magnitude - 0.9f);
		Do("touch Passenger1");
		Assert.False(Active("Destination"));
		Do("touch Passenger2");
		// Only the second touched passenger ends the boarding: the destination, the controls and
		// the criminal show, and both passengers are now children of PassengerParent.
		Assert.True(Active("Destination") && Active("Controls") && Active("criminal"));
		Assert.Equal(2, Get("PassengerParent").transform.childCount);

		Do("drive DestinationParking", "wait 3.1");
		Assert.True(Active("Passenger2"));
		Assert.False(Active("Passenger1") || Active("Controls"));
		Do("wait 2");
		Assert.True(Active("Passenger1"));
		// From reaching the destination: Passenger2 shows at once, Passenger1 after 2 s, and the
		// dialog between 4.8 s and 5.0 s.
		Do("wait 2.8");
		Assert.False(Active("GameComplete_dialog"));
		Do("wait 0.2");
		Assert.True(Active("GameComplete_dialog") && Active("Next"));
		Assert.Equal("750", Text("_Score"));
		Assert.Equal("250", Text("levelearning"));
		Assert.Equal("0:07", Text("_Time"));
		Assert.Equal(750, PlayerPrefs.GetInt("_Earning"));
		// Winning level 0 with nothing more unlocked raises UnlockedLevels from 0 to 1 and adds
		// 750 coins to the earnings.
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels"));
	}

	[Fact]
	public void WithThreeStopsEachIsServedInTurnBeforeTheDestination()
	{
		Play(0);
		GameObject stand = Get("Stand");
		for (int i = 0; i < 2; i++)
		{
			// Two copies of the stop are placed under Stand and switched off, so the route has
			// three stops in child order and only the first is active at the start.
			GameObject stop = UnityEngine.Object.Instantiate(Get("Stop"));
			stop.transform.SetParent(stand.transform);
			stop.SetActive(false);
		}
		for (int i = 0; i < 3; i++)
		{
			// Stop i must be active when its turn comes, so serving one stop switches on the next;
			// the destination waits for all three.
			Assert.True(stand.transform.GetChild(i).gameObject.activeSelf);
			Assert.False(Active("Destination"));
			Do("drive Parking", "wait 3.1", "touch Passenger1");
			Assert.False(Active("Controls"));
			Do("touch Passenger2");
		}
		Assert.True(Active("Destination") && Active("Controls"));
		// Two passengers board at each of the three stops, giving 6 children.
		Assert.Equal(6, Get("PassengerParent").transform.childCount);
	}

	[Fact]
	public void ParkingCountRestartsWhenTheBusMovesOrLeaves()
	{
		Play(0);
		Rigidbody bus = Get("Truck0").GetComponent<Rigidbody>();
		Do("drive Parking", "wait 2");
		Assert.True(Active("ParkingImage"));
		// A speed of 2 counts as moving and hides the image; after stopping, 2 s no longer wins,
		// since the count starts again from zero.
		bus.velocity = new Vector3(2, 0, 0);
		Do("wait 0.1");
		Assert.False(Active("ParkingImage"));
		bus.velocity = Vector3.zero;
		Do("wait 2");
		Assert.False(Active("AnimatedCamera"));
		// Leaving and re-entering the zone also restarts the count: the camera shows only between
		// 2.9 s and 3.1 s after the touch.
		Do("untouch Parking", "touch Parking", "wait 2.9");
		Assert.False(Active("AnimatedCamera"));
		Do("wait 0.2");
		Assert.True(Active("AnimatedCamera"));
	}

	[Fact]
	public void WinningALowerLevelUnlocksNothing()
	{
		// Level 1 is won while 3 levels are already unlocked.
		Play(1, unlocked: 3);
		Do("set GameConstants.Hit_Target true", "wait 1.7");
		Assert.True(Active("GameComplete_dialog"));
		// Next exists but is switched off, and the stored count stays 3 rather than dropping to 2.
		Assert.False(Get("Next").activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevels"));
	}

	[Fact]
	public void TheLastLevelHasNoNextButton()
	{
		Play(9);
		// Engine.Objects holds inactive objects too, so no Next button is built at all on level 9.
		Assert.DoesNotContain(Engine.Objects, o => o.name == "Next");
		Do("set GameConstants.Hit_Target true", "wait 1.7");
		Assert.True(Active("GameComplete_dialog"));
		Assert.Equal("750", Text("_Score"));
	}

	[Theory]
	[InlineData("drive Water")]
	[InlineData("touch Passenger1")]
	public void WaterOrAPassengerBeforeParkingFailsTheLevel(string mishap)
	{
		Play(0);
		// Earlier level points do not count: the failed level still shows a score of 0.
		PlayerPrefs.SetInt("LevelPoints0", 40);
		Do(mishap);
		Assert.True(Active("GameFail_Dialog"));
		Assert.False(Active("Controls") || Active("GameComplete_dialog"));
		Assert.Equal("0", Text("_Score"));
		// A failed level stops time completely.
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void PauseStopsTheBusAndResumeUndoesIt()
	{
		Play(0);
		Rigidbody bus = Get("Truck0").GetComponent<Rigidbody>();
		Do("key Escape");
		Assert.True(bus.isKinematic && Active("pause_dialog"));
		Assert.False(Active("Pause_Button") || Active("Controls"));
		Assert.Equal(0f, AudioListener.volume);
		// Pause slows time to 0.2 rather than stopping it, mutes audio and makes the bus
		// kinematic.
		Assert.Equal(0.2f, Time.timeScale);
		// The pause interstitial is printed between 1.4 s and 1.6 s of waiting after the key.
		Do("wait 1.4");
		Assert.DoesNotContain("Interstitial", Output);
		Do("wait 0.2");
		Assert.Contains("Interstitial: Pause", Output);
		Do("call GameCompleteScript.Resume");
		Assert.False(bus.isKinematic || Active("pause_dialog"));
		Assert.True(Active("Pause_Button") && Active("Controls"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(1f, Time.timeScale);
		Do("call GameCompleteScript.Pause");
		Assert.True(Active("pause_dialog"));
		Do("call GameCompleteScript.Resume");
	}

	[Fact]
	public void AfterALevelNextRestartAndMainMenuLoadTheirScenes()
	{
		Play(0);
		Do("call GameCompleteScript.ResetDown");
		Assert.True(GameConstants.reset);
		GameConstants.reset = false;
		// ResetDown sets the flag only once per press: cleared by hand, a second ResetDown without
		// ResetUp leaves it false, and ResetUp clears it.
		Do("call GameCompleteScript.ResetDown");
		Assert.False(GameConstants.reset);
		Do("call GameCompleteScript.ResetUp", "call GameCompleteScript.ResetDown");
		Assert.True(GameConstants.reset);
		Do("call GameCompleteScript.ResetUp", "call GameCompleteScript.RateUs");
		Assert.False(GameConstants.reset);
		// RateUs stores 3 under rateopened.
		Assert.Equal(3, PlayerPrefs.GetInt("rateopened"));

		// Hit_Target is a static that only the Game constructor resets, so it is cleared before
		// Next to start level 1 without it; Next stores Selected_Level 1 and places the truck at
		// Spawn1.
		Do("set GameConstants.Hit_Target true", "wait 1.7", "set GameConstants.Hit_Target false", "call GameCompleteScript.Next", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("Selected_Level"));
		Assert.True(Active("Level1"));
		Assert.Equal(Position("Spawn1"), Position("Truck0"));
		Do("drive Water", "call GameCompleteScript.Restart");
		Assert.True(Active("Level1"));
		Assert.False(Active("GameFail_Dialog"));
		// Restart after the water failure brings time back from 0 to 1 and hides the fail dialog.
		Assert.Equal(1f, Time.timeScale);
		Do("set GameConstants.Hit_Target true", "wait 1.7", "set GameConstants.Hit_Target false");
		Assert.Equal("0:01", Text("_Time"));
		Do("call GameCompleteScript.MainMenu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void EachDriftChangeAddsToTheStreakWhichIsBankedThreeSecondsLater()
	{
		Play(0);
		// Two changes of DriftAmount, 5 and then 7, give a streak of "2": the streak counts
		// changes, not the amount.
		Do("set GameConstants.DriftAmount 5", "set GameConstants.DriftAmount 7");
		Text streak = Get("Drift").GetComponent<Text>();
		Assert.True(streak.enabled);
		Assert.Equal("2", streak.text);
		// The streak is banked exactly 3 s after the last change: 0 at 2.9 s, 2 at 3.0 s, with the
		// animator's play flag set.
		Do("wait 2.9");
		Assert.Equal(0, GameConstants.FinalDriftAmount);
		Do("wait 0.1");
		Assert.Equal(2, GameConstants.FinalDriftAmount);
		Assert.True(Get("DriftChek").GetComponent<Animator>().GetBool("play"));
		Do("wait 0.5");
		Assert.Equal("2", Text("_driftScore"));
		Assert.False(streak.enabled);
	}

	[Fact]
	public void RepairButtonSetsTheRepairingFlag()
	{
		Play(0);
		// The flag is static and would keep a value from an earlier test, so it is cleared first.
		VehicleDamage.m_repairing = false;
		Do("call CarRepairScript.RepairCar");
		Assert.True(VehicleDamage.m_repairing);
	}

	[Fact]
	public void TrafficCarStopsWhileThePlayerTouchesIt()
	{
		Play(0);
		navMove car = Get("TrafficCar").GetComponent<navMove>();
		Do("touch TrafficCar");
		Assert.False(car.moving);
		Do("untouch TrafficCar");
		// The stub's StartMove only moves again when moveToPath is set; it is true by default.
		Assert.True(car.moving);
	}

	[Fact]
	public void TheAnimatedCameraShakesEveryFrame()
	{
		Play(0);
		Do("drive Parking", "wait 3.1");
		Vector3 before = Get("AnimatedCamera").transform.eulerAngles;
		Do("wait 0.02");
		Vector3 after = Get("AnimatedCamera").transform.eulerAngles;
		Assert.NotEqual(before, after);
		// Angles wrap into 0 to 360, so a small step past zero shows as a change near 360; either
		// a change of at most 0.9 degrees per 0.02 s step or one near 360 passes, with 1e-3 for
		// float error.
		foreach (float change in new[] { after.x - before.x, after.y - before.y, after.z - before.z })
			Assert.True(Math.Abs(change) <= 0.9f + 1e-3f || Math.Abs(change) >= 360 - 0.9f - 1e-3f);
		Do("wait 5");
		Vector3 angles = Get("AnimatedCamera").transform.eulerAngles;
		// After 5 s more every angle is within 0.3 degrees of zero, counting 359.7 and above as
		// near zero.
		foreach (float angle in new[] { angles.x, angles.y, angles.z })
			Assert.True(angle <= 0.3f + 1e-3f || angle >= 360 - 0.3f - 1e-3f);
	}
}
