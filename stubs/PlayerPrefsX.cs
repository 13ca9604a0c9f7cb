// Stand-in for the PlayerPrefsX helper: bools and arrays kept on PlayerPrefs, a bool as an int and an array as
// one string of values separated by '|'. A missing key reads false or an empty array.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool(string name)
	{
		return PlayerPrefs.GetInt(name) == 1;
	}

	public static void SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}

	public static int[] GetIntArray(string key)
	{
		return Array.ConvertAll(Split(key), s => int.Parse(s, CultureInfo.InvariantCulture));
	}

	public static float[] GetFloatArray(string key)
	{
		return Array.ConvertAll(Split(key), s => float.Parse(s, CultureInfo.InvariantCulture));
	}

	public static void SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, string.Join("|", intArray));
	}

	public static void SetFloatArray(string key, float[] floatArray)
	{
		PlayerPrefs.SetString(key, string.Join("|", Array.ConvertAll(floatArray, f => f.ToString("R", CultureInfo.InvariantCulture))));
	}

	static string[] Split(string key)
	{
		string value = PlayerPrefs.GetString(key);
		return value.Length == 0 ? new string[0] : value.Split('|');
	}
}
