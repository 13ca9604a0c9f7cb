using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Starts the game as the example does, with the prefs in memory and emptied, and types its commands. A test
/// whose run printed an exception fails.
/// </summary>
public abstract class Game : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Game()
	{
		Console.SetOut(output);
		PlayerPrefs.UseFile(null);
		PlayerPrefs.DeleteAll();
		GameManager.instance = new GameManager();
		MainMenuScript.flagpopup = true;
		MainMenuScript.activecar = 0;
		GameConstants.Hit_Target = false;
		RenderSettings.skybox = null;
	}

	protected static void Start()
	{
		Program.Start(null);
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) Program.Command(command);
	}

	protected string Output { get { return output.ToString(); } }

	protected static GameObject Get(string name)
	{
		return Engine.Objects.First(o => o.name == name);
	}

	protected static bool Active(string name)
	{
		return GameObject.Find(name) != null;
	}

	protected static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
	}
}
