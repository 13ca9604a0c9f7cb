using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: creates the persistent ads object, registers the scenes in build order, loads the main
/// menu and plays the commands typed on standard input, one a line.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "playerprefs.txt");
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null && Command(line))
		{
		}
		Engine.Quit();
	}

	public static void Start(string prefsFile)
	{
		Engine.Reset();
		PlayerPrefs.UseFile(prefsFile);
		Application.platform = RuntimePlatform.Android;
		Engine.AddScene("MainMenu", Scenes.MainMenu);
		Engine.AddScene("MainGame", Scenes.MainGame);
		Engine.AddScene("FreeRide", Scenes.FreeRide);
		GameObject ads = new GameObject("Ads");
		ads.AddComponent<ShowAdmobMethods>();
		ads.AddComponent<ShowCharboostMethods>();
		UnityEngine.Object.DontDestroyOnLoad(ads);
		Engine.LoadScene("MainMenu");
		Engine.Run(Engine.FrameTime);
	}

	/// <summary>Runs one typed command; an action is followed by one frame. False for quit.</summary>
	public static bool Command(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string argument = words.Length > 1 ? words[1].Trim() : "";
		try
		{
			switch (words[0])
			{
				case "quit": return false;
				case "wait": Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture)); return true;
				case "show": Show(argument); return true;
				case "pref": Console.WriteLine(argument + " = " + Pref(argument)); return true;
				case "call": Call(argument); break;
				case "click": Active(argument).GetComponent<Button>().onClick.Invoke(); break;
				case "key": Engine.Press(Enum.Parse<KeyCode>(argument)); break;
				case "drive": Drive(Active(argument)); break;
				case "touch": Engine.Touch(Player(), Active(argument)); break;
				case "untouch": Engine.Untouch(Player(), Active(argument)); break;
				case "set": Set(argument); break;
				default: Console.WriteLine("unknown command: " + words[0]); return true;
			}
		}
		catch (TargetInvocationException e)
		{
			Engine.Report(e.InnerException);
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is NullReferenceException)
		{
			Console.WriteLine("cannot " + line.Trim() + ": " + e.Message);
			return true;
		}
		Engine.Run(Engine.FrameTime);
		return true;
	}

	static GameObject Active(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null) throw new ArgumentException("no active object named " + name);
		return found;
	}

	static GameObject Player()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player == null) throw new ArgumentException("no player vehicle in this scene");
		return player;
	}

	/// <summary>Stands in for the vehicle physics: the player drives onto the object and stops there.</summary>
	static void Drive(GameObject target)
	{
		GameObject player = Player();
		player.transform.position = target.transform.position;
		player.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Engine.UntouchAll(player);
		Engine.Touch(player, target);
	}

	static string[] TypeAndMember(string argument)
	{
		int dot = argument.LastIndexOf('.');
		if (dot < 0) throw new ArgumentException("expected Type.Member");
		return new[] { argument.Substring(0, dot), argument.Substring(dot + 1) };
	}

	static Type GameType(string name)
	{
		Type type = typeof(MainMenuScript).Assembly.GetType(name);
		if (type == null) throw new ArgumentException("no type " + name);
		return type;
	}

	/// <summary>What a wired button or event trigger does: a public method on the first active instance.</summary>
	static void Call(string argument)
	{
		string[] part = TypeAndMember(argument);
		Type type = GameType(part[0]);
		foreach (GameObject go in Engine.Objects)
		{
			Component script = go.activeInHierarchy ? go.GetComponent(type) : null;
			if (script == null) continue;
			MethodInfo method = type.GetMethod(part[1], BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
			if (method == null) throw new ArgumentException("no public method " + argument);
			method.Invoke(script, null);
			return;
		}
		throw new ArgumentException("no active " + part[0]);
	}

	/// <summary>A static value that the vehicle physics writes, such as GameConstants.DriftAmount.</summary>
	static void Set(string argument)
	{
		string[] words = argument.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string[] part = TypeAndMember(words[0]);
		FieldInfo field = GameType(part[0]).GetField(part[1], BindingFlags.Public | BindingFlags.Static);
		if (field == null || words.Length < 2) throw new ArgumentException("expected a static field and a value");
		field.SetValue(null, Convert.ChangeType(words[1], field.FieldType, CultureInfo.InvariantCulture));
	}

	static void Show(string name)
	{
		GameObject go = GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(o => o.name == name);
		if (go == null)
		{
			Console.WriteLine("no object named " + name);
			return;
		}
		string line = name + ": active=" + go.activeInHierarchy;
		Text text = go.GetComponent<Text>();
		if (text != null) line += " text=\"" + text.text + "\"";
		Image image = go.GetComponent<Image>();
		if (image != null) line += " fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
		Transform t = go.transform;
		Console.WriteLine(line + " scale=" + t.localScale + " position=" + t.position + " rotation=" + t.eulerAngles);
	}

	static string Pref(string key)
	{
		if (!PlayerPrefs.HasKey(key)) return "(not set)";
		float number = PlayerPrefs.GetFloat(key, float.NaN);
		return PlayerPrefs.GetString(key, null)
			?? (float.IsNaN(number) ? PlayerPrefs.GetInt(key).ToString() : number.ToString(CultureInfo.InvariantCulture));
	}
}
