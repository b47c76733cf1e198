// Drives the Player in-process, as a player would type its commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	static readonly string root = Path.Combine(Path.GetTempPath(), "earth-tests");

	// A fresh start of the program; the save and the app folder are emptied unless kept.
	public static void Boot(bool keepSave = false)
	{
		Console.SetError(TextWriter.Null);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", root);
		if (!keepSave)
		{
			if (Directory.Exists(root)) Directory.Delete(root, true);
			if (Directory.Exists(Player.AppFolder()))
				foreach (string f in Directory.GetFiles(Player.AppFolder())) File.Delete(f);
		}
		OPManager.setClear();
		Player.Boot();
		Run("wait 11");
	}

	public static string Run(params string[] commands)
	{
		foreach (string c in commands) Player.Command(c);
		return Player.Screen();
	}

	// From the main menu: a new game with this alliance name, through the intro to the game scene.
	public static void NewGame(string name = "Vega")
	{
		Run("click NewGame", "click NewGameYes", "type InputField " + name, "click InputYes");
		if (Application.loadedLevel == Defines.INTRO_SCENE) Run("click Intro");
	}

	public static string Label(string name)
	{
		return EngineLoop.Live<UILabel>().First(l => l.name == name).text;
	}

	public static bool Active(string name)
	{
		return EngineLoop.Live<Transform>().Any(t => t.name == name);
	}

	public static int Count(string name)
	{
		return EngineLoop.Live<Transform>().Count(t => t.name == name);
	}

	public static Earth Earth { get { return GameManager.instance.m_Earth; } }
}
