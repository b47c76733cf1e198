// Drives the Player in-process, as a player would type its commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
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
		((HashSet<string>)typeof(Store).GetField("paid", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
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

	public static string Label(string name, int index = 0)
	{
		return EngineLoop.Live<UILabel>().Where(l => l.name == name).ElementAt(index).text;
	}

	// The position, among the open upgrade screen's slots, of the slot for this upgrade.
	public static int SlotIndex(string upgrade)
	{
		return EngineLoop.Live<Upgrade_Slot>().Select(s => s.m_UpgradeInfo.Upgrade_Name).ToList().IndexOf(upgrade);
	}

	// Buys one level of each upgrade, in order, through the upgrade screen, then closes it.
	public static void Buy(params string[] upgrades)
	{
		Earth.m_Money += 1000;
		Run("click UpgradeButton");
		foreach (string upgrade in upgrades)
			Run("click UpgradeSlot(Clone) " + SlotIndex(upgrade), "click UpgradeSlot(Clone) " + SlotIndex(upgrade));
		Run("click UpgradeButton", "wait 0.5");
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

static class Saves
{
	// The save database's file name, as DBManager names it after setLanguage.
	public static string DatabaseName()
	{
		DBManager db = new DBManager();
		db.setLanguage("English");
		return (string)typeof(DBManager).GetField("DB_SAVEEARTH", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(db);
	}

	// A saved earth status at this date, under this alliance name.
	public static void Write(int date, string alliance)
	{
		PlayerPrefs.SetString("ACT_EARTH_STATUS_TB", "{\"DATE\":\"" + date + "\",\"TEMPERATURE\":\"16\",\"MONEY\":\"30\",\"POPULATION\":\"5000000000\",\"RESEARCH_POINT\":\"0\",\"USED_RESEARCH_POINT\":\"0\",\"IS_HARD_MODE\":\"False\"}");
		PlayerPrefs.SetString("ALLIANCE_NAME", alliance);
		PlayerPrefs.Flush();
	}
}

// The play services without a network: every report fails. It gives up after a few, so a retry loop ends.
class Offline : ISocialPlatform, ILocalUser
{
	public int reports;
	public string userName { get { return "player"; } }
	public bool authenticated { get { return true; } }
	public ILocalUser localUser { get { return this; } }
	public void Authenticate(Action<bool> callback) { callback(false); }
	public void ReportProgress(string achievement, double progress, Action<bool> callback) { callback(false); }
	public void ReportScore(long score, string board, Action<bool> callback)
	{
		if (++reports > 5) throw new InvalidOperationException("the report is retried without end");
		callback(false);
	}
}
