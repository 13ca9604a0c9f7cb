using System;
using System.Reflection;
using SWS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The three scenes as the editor holds them: every object that the scripts find by name or tag, and every
/// field that they use, wired as the inspector would. Art is left out: empty objects stand for it.
/// </summary>
public static class Scenes
{
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	static GameObject At(GameObject go, float x, float z)
	{
		go.transform.position = new Vector3(x, 0, z);
		return go;
	}

	static GameObject Trigger(string name, string tag, GameObject parent, bool isTrigger = true)
	{
		GameObject go = Make(name, parent);
		go.tag = tag;
		go.AddComponent<Collider>().isTrigger = isTrigger;
		return go;
	}

	static GameObject[] Options(string name, int count, GameObject parent)
	{
		GameObject[] options = new GameObject[count];
		for (int i = 0; i < count; i++) options[i] = Make(name + i, parent, false);
		return options;
	}

	static GameObject Popup(string name)
	{
		GameObject popup = Make(name, null, false);
		popup.AddComponent<Animator>();
		return popup;
	}

	/// <summary>Gives each empty Text and Image field of the script an object of its own, named after the field.</summary>
	static void Fill(MonoBehaviour script)
	{
		foreach (FieldInfo field in script.GetType().GetFields())
		{
			if (field.GetValue(script) != null) continue;
			if (field.FieldType == typeof(Text)) field.SetValue(script, Add<Text>(field.Name, script.gameObject));
			if (field.FieldType == typeof(Image)) field.SetValue(script, Add<Image>(field.Name, script.gameObject));
		}
	}

	public static void MainMenu()
	{
		MainMenuScript menu = Make("MainMenu").AddComponent<MainMenuScript>();
		menu.money = Add<Text>("Money");
		menu.MainMenu_Canvas = Make("MainMenu_Canvas");
		menu.TruckSelection_Canvas = Make("TruckSelection_Canvas", null, false);
		menu.LevelSelection_Canvas = Make("LevelSelection_Canvas", null, false);
		menu.Settings_Canvas = Make("Settings_Canvas", null, false);
		menu.CarTuning_Canvas = Make("CarTuning_Canvas", null, false);
		menu.Canvas_camera = Make("Canvas_camera");
		menu.bgSound = Add<AudioSource>("BackgroundMusic");
		menu.buttonSound = Add<AudioSource>("ButtonSound");
		menu.Controls = Options("Control", 3, menu.Settings_Canvas);
		menu.SoundFX = Options("SoundFX", 2, menu.Settings_Canvas);
		menu.Music = Options("Music", 2, menu.Settings_Canvas);
		Make("AntiAliasing", menu.Settings_Canvas).AddComponent<AntiAliasingCheck>();

		GameObject garage = menu.TruckSelection_Canvas;
		menu.Trucks = Options("Truck", 4, garage);
		menu._price = new[] { 0, 1000, 2000, 3000 };
		menu.price = Add<Text>("Price", garage);
		menu.VehicleSelectionMoney = Add<Text>("VehicleSelectionMoney", garage);
		menu.Vehicle_Lock = Make("Vehicle_Lock", garage, false);
		menu.Buy_btn = Make("Buy_btn", garage, false);
		menu.Vehicle_Select_Back = Make("Vehicle_Select_Back", garage);
		menu.Right_Button = Make("Right_Button", garage);
		menu.Left_Button = Make("Left_Button", garage);
		menu.watchad = Make("watchad", garage);
		Make("LockButton", garage).AddComponent<LockButtonClick>();

		menu.BlackBackground = Make("BlackBackground", null, false);
		menu.AreYouSure_Dialog = Popup("AreYouSure_Dialog");
		menu.Insufficient_Money = Popup("Insufficient_Money");
		menu.watchvideo = Popup("watchvideo");
		menu.videowatchedsuccessfully = Popup("videowatchedsuccessfully");
		menu.videonotavailble = Popup("videonotavailble");
		menu.videoquitbefore = Popup("videoquitbefore");
		menu.watchvideotounlock = Popup("watchvideotounlock");
		menu.busunlocked = Popup("busunlocked");
		menu.PleaseRate = Make("PleaseRate", null, false);
		menu.popup = Make("QuitPopup", null, false);

		GenerateRandomBackGround background = Make("Background", menu.MainMenu_Canvas).AddComponent<GenerateRandomBackGround>();
		background.Backgrounds = Options("Background", 4, background.gameObject);

		GameObject levels = menu.LevelSelection_Canvas;
		levels.AddComponent<AudioSource>();
		LevelSelectionScript selection = Make("LevelSelection", levels).AddComponent<LevelSelectionScript>();
		for (int i = 0; i < 10; i++) Add<Button>("Level " + (i + 1), selection.gameObject);
		selection.lockImage = Add<Button>("lockImage", levels).gameObject;
		selection.points = Add<Text>("points", levels);
		menu._message = Add<Text>("_message", levels);

		GameObject tuning = menu.CarTuning_Canvas;
		menu.arrow = Make("arrow", tuning, false);
		foreach (string button in new[] { "Speedbutton", "Brakebutton", "Handlingbutton", "Strengthbutton" })
			Add<AudioSource>(button, tuning);
		CarsTunningScript cars = Make("CarsTunning", tuning).AddComponent<CarsTunningScript>();
		cars.flagcheck = true;
		cars.Arrow = menu.arrow;
		cars.watchvideo = menu.watchvideo;
		cars.BlackBackground = menu.BlackBackground;
		cars.UpdateAnim = Make("UpdateAnim", tuning);
		cars.anim1 = Make("anim1", cars.UpdateAnim, false);
		cars.anim2 = Make("anim2", cars.UpdateAnim, false);
		cars.anim3 = Make("anim3", cars.UpdateAnim, false);
		Fill(cars);
		CarUpdateScript engine = Make("CarUpdate", tuning).AddComponent<CarUpdateScript>();
		engine.arrow = menu.arrow;
		engine.enginesound = engine.gameObject.AddComponent<AudioSource>();
		Fill(engine);
		engine.enginebarimage.transform.localScale = new Vector3(0.5f, 1, 1);
	}

	/// <summary>Four player vehicles of the level or free-ride kind, inactive until the scene's manager shows one.</summary>
	static GameObject[] Vehicles<T>(string name, GameObject[] backlights, GameObject[] frontlights) where T : MonoBehaviour, new()
	{
		GameObject[] vehicles = new GameObject[4];
		for (int i = 0; i < vehicles.Length; i++)
		{
			GameObject vehicle = vehicles[i] = Make(name + i, null, false);
			vehicle.tag = "Player";
			vehicle.AddComponent<Rigidbody>();
			vehicle.AddComponent<Collider>();
			vehicle.AddComponent<T>();
			Make("Bus Door", vehicle);
			Make("PassengerParent", vehicle);
			backlights[i] = Make("Backlight", vehicle, false);
			frontlights[i] = Make("Frontlight", vehicle, false);
		}
		return vehicles;
	}

	/// <summary>What both driving scenes hold alike: the driving controls, the pause button, the dialogs and water.</summary>
	static GameCompleteScript Hud(GameObject canvas, GameObject[] backlights)
	{
		ButtonControlScript controls = Make("Controls", canvas).AddComponent<ButtonControlScript>();
		foreach (string name in new[] { "meter-pin", "rpmpin", "Accelerate", "Brake", "Left", "Right" }) Make(name, controls.gameObject);
		controls.Ranktext = Add<Text>("Ranktext", controls.gameObject);
		controls.backlights = backlights;
		Make("Pause_Button", canvas);

		GameCompleteScript complete = Make("GameCompleteScript", canvas).AddComponent<GameCompleteScript>();
		complete.GameComplete_dialog = Make("GameComplete_dialog", canvas, false);
		foreach (string name in new[] { "_Score", "levelearning", "_Time" }) Add<Text>(name, complete.GameComplete_dialog);
		complete.nextButon = Make("Next", complete.GameComplete_dialog, false);
		complete.GameFail_Dialog = Make("GameFail_Dialog", canvas, false);
		Add<Text>("_Score", complete.GameFail_Dialog);
		complete.pause_dialog = Make("pause_dialog", canvas, false);
		complete.bgAudio = Add<AudioSource>("BackgroundMusic");
		At(Trigger("Water", "Water", null), 0, -50);
		return complete;
	}

	public static void MainGame()
	{
		GameMan man = Make("GameMan").AddComponent<GameMan>();
		GameObject[] backlights = new GameObject[4], frontlights = new GameObject[4];
		man.Trucks = Vehicles<GamePlay2>("Truck", backlights, frontlights);
		man.Canvas = Make("Canvas");
		man.Canvas.AddComponent<Canvas>();
		GameObject levels = Make("Levels"), spawn = Make("SpawnPoint");
		for (int i = 0; i < 10; i++)
		{
			float x = i * 100;
			At(Make("Spawn" + i, spawn), x, 0);
			GameObject level = Make("Level" + i, levels, false);
			GameObject stop = Make("Stop", Make("Stand", level));
			At(Trigger("Parking", "Parking", stop), x, 20);
			GameObject passengers = Make("Passengers", stop);
			for (int p = 1; p <= 2; p++) At(Trigger("Passenger" + p, "Passengers", passengers), x + 4 + p, 20).AddComponent<Animation>();
			At(Trigger("DestinationParking", "DestinationParking", Make("Destination", level)), x, 80);
			At(Make("ZaltanixParking", level), x, 80);
			At(Make("Target", level), x + 6, 80);
			Make("criminal", level);
		}
		Make("AnimatedCamera").AddComponent<CameraShake>().shake_intensity = 0.3f;
		Make("Main Camera");
		Make("ParkingImage");
		Hud(man.Canvas, backlights);

		DriftChek drift = Make("DriftChek", man.Canvas).AddComponent<DriftChek>();
		drift.anim = drift.gameObject.AddComponent<Animator>();
		Fill(drift);
		ChangeSkyBoxSettings sky = Make("ChangeSkyBoxSettings").AddComponent<ChangeSkyBoxSettings>();
		sky.mat = new Material { name = "RainySky" };
		sky.Rain = Make("Rain", null, false);
		sky.Frontlights = frontlights;
		Make("CarRepair", man.Canvas).AddComponent<CarRepairScript>();
		GameObject traffic = At(Trigger("TrafficCar", "Untagged", null, false), 30, 40);
		traffic.AddComponent<navMove>();
		traffic.AddComponent<CarCollisionScript>();
	}

	public static void FreeRide()
	{
		BusManger manager = Make("BusManger").AddComponent<BusManger>();
		GameObject[] backlights = new GameObject[4];
		manager.Buses = Vehicles<GamePlay>("Bus", backlights, new GameObject[4]);
		foreach (GameObject bus in manager.Buses) bus.GetComponent<GamePlay>().BusStopsNum = 1;
		Make("Stop", Make("Stand"));
		At(Trigger("Parking", "Parking", null), 0, 20);
		GameObject canvas = Make("Canvas");
		GameCompleteScript complete = Hud(canvas, backlights);
		Image image = Add<Image>("ParkingImage", canvas);
		CircularProgressBar bar = image.gameObject.AddComponent<CircularProgressBar>();
		bar.circularSilder = image;
		bar.time = 3;
		bar.script = complete;
		At(Trigger("TrafficCar", "AICar", null), 30, 40).AddComponent<VehicleAI>();
	}
}
