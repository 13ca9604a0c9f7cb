// Stand-in for Unity's static services (Time, PlayerPrefs, Application, Input, Debug, Random, Mathf, audio
// and render settings): just what the game's scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Time
	{
		/// <summary>The fixed step inside FixedUpdate and contact messages, the scaled frame time elsewhere.</summary>
		public static float deltaTime { get { return Engine.inFixedStep ? fixedDeltaTime : Engine.FrameTime * timeScale; } }
		/// <summary>
		/// Fixed at 0.02 with no setter, unlike Unity, where 0.02 is only the default and can be
		/// changed.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keysDown.Contains(key);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			// Goes to standard error, unlike Unity, which writes to its own log; Game captures
			// only standard output.
			Console.Error.WriteLine(message);
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; }
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.SceneName(Engine.loadedLevel); } }

		public static void LoadLevel(string name)
		{
			Engine.pendingLoad = name;
		}

		public static void LoadLevel(int index)
		{
			Engine.pendingLoad = index;
		}

		public static void OpenURL(string url)
		{
			// Prints the address to standard output instead of opening it, unlike Unity.
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit()
		{
			Engine.Quit();
		}
	}

	/// <summary>Ints, floats and strings by key; Save writes them to the file the host names, if any.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		/// <summary>The host's side: reads the prefs file and saves to it (null: the prefs stay in memory only).</summary>
		public static void UseFile(string path)
		{
			file = path;
			if (path == null || !File.Exists(path)) return;
			values.Clear();
			foreach (string line in File.ReadAllLines(path))
			{
				string[] part = line.Split('\t');
				if (part.Length < 3) continue;
				values[part[0]] = part[1] == "i" ? int.Parse(part[2], CultureInfo.InvariantCulture)
					: part[1] == "f" ? float.Parse(part[2], CultureInfo.InvariantCulture) : (object)part[2];
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			return values.TryGetValue(key, out object value) && value is T found ? found : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void DeleteAll()
		{
			values.Clear();
		}

		public static void Save()
		{
			// Without a file from UseFile nothing persists, unlike Unity, which writes the prefs
			// to its own storage.
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
			{
				string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				lines.Add(pair.Key + "\t" + kind + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(file, lines);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3((float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1);
				while (v.magnitude > 1);
				return v;
			}
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);

		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Asin(float f) { return (float)Math.Asin(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class Material : Object
	{
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}
}
