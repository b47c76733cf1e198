// Stand-in for the Unity engine's runtime services: Application, PlayerPrefs (a file under
// persistentDataPath), WWW (reads files at once), Debug (standard error), Time (fixed step), Input
// (set by the Player), Resources (prefabs the Player registers), Animation (clips with a length and
// events), and blank placeholders for renderers, materials, particles, sounds and textures.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor, Android }
	public enum SystemLanguage { Korean, Japanese, English }
	public enum KeyCode { None, Escape }

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public static class Application
	{
		/// <summary>
		/// This is always Android, whatever the host machine, and the system language below is
		/// always English.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string persistentDataPath
		{
			get { return Path.GetFullPath(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? "save"); }
		}
		public static int loadedLevel { get; internal set; }
		public static bool quitRequested { get; internal set; }

		public static void LoadLevel(int level) { EngineLoop.LoadLevel(level); }
		public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
		public static void Quit()
		{
			quitRequested = true;
			EngineLoop.BroadcastAll("OnApplicationQuit", null);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> prefs;
		static bool dirty;
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, JsonElement> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = System.IO.File.Exists(File)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
						: new Dictionary<string, JsonElement>();
				return prefs;
			}
		}
		internal static void Reload() { prefs = null; dirty = false; }
		internal static void Flush()
		{
			if (!dirty) return;
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Prefs));
			dirty = false;
		}
		static void Set(string key, object value) { Prefs[key] = JsonSerializer.SerializeToElement(value); dirty = true; }

		public static void SetString(string key, string value) { Set(key, value); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		/// <summary>
		/// A key stored by SetInt or SetFloat reads back here as the text of its number, where
		/// Unity returns the empty default for a key of another type.
		/// </summary>
		public static string GetString(string key) { JsonElement v; return Prefs.TryGetValue(key, out v) ? v.ToString() : string.Empty; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			JsonElement v; return Prefs.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : defaultValue;
		}
		public static float GetFloat(string key)
		{
			JsonElement v; return Prefs.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : 0f;
		}
	}

	public class WWW
	{
		public bool isDone { get { return true; } }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public string text { get { return bytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString(bytes); } }

		public WWW(string url)
		{
			// Every URL is read as a local file path, so an http address ends with error set and
			// bytes null, unlike Unity's WWW, which downloads it.
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			try { bytes = File.ReadAllBytes(path); }
			catch (Exception e) { error = e.Message; }
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
	}

	public static class Time
	{
		/// <summary>
		/// The frame step is fixed at one sixtieth of a second instead of the measured frame time.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		static bool held;
		static int downFrame = -1, upFrame = -1;
		static KeyCode key;
		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Touch never occurs, and only mouse button 0 is tracked, so the other buttons always read
		/// false.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static bool multiTouchEnabled { get; set; }

		public static void SetMouse(Vector3 position, bool down)
		{
			mousePosition = position;
			if (down != held) { if (down) downFrame = Time.frameCount + 1; else upFrame = Time.frameCount + 1; }
			held = down;
		}
		public static void PressKey(KeyCode pressed) { key = pressed; }
		internal static void EndFrame() { key = KeyCode.None; }

		public static bool GetKeyDown(KeyCode k) { return key == k; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && downFrame == Time.frameCount; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && upFrame == Time.frameCount; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
	}

	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// A prefab lives outside the scene: never updated, never found, cloned by Instantiate.
		public static void Register(string name, Object asset)
		{
			GameObject go = asset as GameObject;
			if (go != null) { go.prefab = true; go.active = true; }
			assets[name] = asset;
		}
		internal static void Clear() { assets.Clear(); }
		/// <summary>
		/// Only names passed to Register are found here, while Unity loads assets from the
		/// project's Resources folders.
		/// </summary>
		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length;
		public bool loop;
		public List<AnimationEvent> events = new List<AnimationEvent>();
	}

	public class Animation : Behaviour
	{
		public List<AnimationClip> clips = new List<AnimationClip>();
		public bool playAutomatically;
		[NonSerialized] AnimationClip current;
		[NonSerialized] float time;

		public bool isPlaying { get { return current != null; } }
		public bool IsPlaying(string name) { return current != null && current.name == name; }
		public bool Play() { return clips.Count > 0 && Play(clips[0].name); }
		public bool Play(string name)
		{
			AnimationClip clip = clips.FirstOrDefault(c => c.name == name);
			if (clip == null) return false;
			current = clip;
			time = 0;
			return true;
		}
		public void Stop() { current = null; }

		void OnEnable() { if (playAutomatically) Play(); }

		void Update()
		{
			if (current == null) return;
			AnimationClip clip = current;
			float from = time;
			time += Time.deltaTime;
			if (time >= clip.length)
			{
				if (clip.loop) time -= clip.length;
				else current = null;
			}
			foreach (AnimationEvent e in clip.events)
				if (e.time > from - 1e-6f && e.time <= from + Time.deltaTime) gameObject.SendMessage(e.functionName, e);
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material[] materials = { new Material() };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}
	public class MeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
	}
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// Assigns the played clip to clip, unlike Unity's PlayOneShot, which plays the sound
		/// without changing clip; nothing is heard either way.
		/// </summary>
		public void PlayOneShot(AudioClip played) { clip = played; }
		public void Stop() { clip = null; }
	}

	public class Texture2D : Object { }

	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("vibrate"); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
}
