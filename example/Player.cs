// The Player: does the engine's part for the game's scripts. It creates the phone's app folder,
// registers the prefabs and the four scenes (Scenes.cs), loads scene 0 and reads one command a line:
// wait S, click NAME [N], tap TAG, type NAME TEXT, key escape, pause, resume, quit, show.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Player
{
	public static void Main()
	{
		Boot();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			try { Console.Write(Command(line)); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			if (Application.quitRequested) break;
		}
	}

	// The folder dbAccess keeps the save in, as its Awake names it.
	public static string AppFolder()
	{
		dbAccess db = new dbAccess();
		typeof(dbAccess).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(db, null);
		return (string)typeof(dbAccess).GetField("PATH", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(db);
	}

	public static void Boot()
	{
		EngineLoop.Reset();
		Directory.CreateDirectory(AppFolder());
		Scenes.RegisterPrefabs();
		EngineLoop.RegisterScene(Defines.LOGO_SCENE, Scenes.LogoScene);
		EngineLoop.RegisterScene(Defines.MAIN_SCENE, Scenes.MainScene);
		EngineLoop.RegisterScene(Defines.GAME_SCENE, Scenes.GameScene);
		EngineLoop.RegisterScene(Defines.INTRO_SCENE, Scenes.IntroScene);
		EngineLoop.Load(Defines.LOGO_SCENE);
	}

	public static string Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "wait":
				EngineLoop.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
				return string.Empty;
			case "click":
				return Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
			case "tap":
				return Tap(words[1]);
			case "type":
				Find(words[1], 0).GetComponent<UIInput>().value = words.Length > 2 ? words[2] : string.Empty;
				return string.Empty;
			case "key":
				Input.PressKey(KeyCode.Escape);
				EngineLoop.Frame();
				EngineLoop.Frame();
				return string.Empty;
			case "pause":
			case "resume":
				EngineLoop.BroadcastAll("OnApplicationPause", words[0] == "pause");
				EngineLoop.Frame();
				return string.Empty;
			case "quit":
				Application.Quit();
				EngineLoop.Frame();
				EngineLoop.Frame();
				return string.Empty;
			case "show":
				return Screen();
		}
		return "unknown command: " + words[0] + "\n";
	}

	static GameObject Find(string name, int index)
	{
		GameObject go = EngineLoop.Live<Transform>().Select(t => t.gameObject).Where(g => g.name == name).Skip(index).FirstOrDefault();
		if (go == null) throw new ArgumentException("no active object " + name);
		return go;
	}

	// NGUI's part: a click reaches the object under the touch unless its button is disabled.
	static string Click(string name, int index)
	{
		GameObject go = Find(name, index);
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return name + " is disabled\n";
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		EngineLoop.Frame();
		EngineLoop.Frame();
		return string.Empty;
	}

	// Touches the nearest active object with the tag, through the camera, for one frame.
	static string Tap(string tag)
	{
		Camera camera = EngineLoop.Live<Camera>().First();
		var targets = EngineLoop.Live<Transform>().Where(t => t.tag == tag)
			.Select(t => { Collider c = t.GetComponent<Collider>(); return c != null ? t.TransformPoint(c.center) : t.position; })
			.OrderBy(p => Vector3.Distance(p, camera.transform.position)).ToArray();
		if (targets.Length == 0) return "no " + tag + "\n";
		Vector3 screen = camera.WorldToScreenPoint(targets[0]);
		Input.SetMouse(screen, true);
		EngineLoop.Frame();
		Input.SetMouse(screen, false);
		EngineLoop.Frame();
		return string.Empty;
	}

	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("scene " + Application.loadedLevel);
		foreach (UILabel label in EngineLoop.Live<UILabel>())
			if (label.text.Length > 0) sb.AppendLine("  " + label.name + ": " + label.text);
		var tags = EngineLoop.Live<Transform>().Where(t => t.tag != "Untagged").GroupBy(t => t.tag);
		sb.AppendLine("  objects: " + string.Join(", ", tags.Select(g => g.Key + " x" + g.Count())));
		return sb.ToString();
	}
}
