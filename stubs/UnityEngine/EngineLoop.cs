// Stand-in for the Unity engine's player loop: script lifecycle (Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable), coroutines, SendMessage, Instantiate, deferred Destroy and scene loads.
// The Player (example/) registers the scene builders and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		static List<GameObject> objects = new List<GameObject>();
		static int nextOrder;
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static int pendingLevel = -1;
		static bool loading;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void RegisterScene(int level, Action build) { scenes[level] = build; }

		internal static void Register(GameObject go)
		{
			go.order = nextOrder++;
			objects.Add(go);
		}

		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => g.live).ToArray(); }
		public static IEnumerable<T> Live<T>() { return LiveObjects().SelectMany(g => g.components).OfType<T>(); }

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			return m;
		}

		// Calls the named method if the component has one; exceptions are logged as Unity does.
		internal static bool Call(Component c, string name, object value = null)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
				if (result is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)result, name);
			}
			catch (Exception e) { Debug.LogException(e is TargetInvocationException ? e.InnerException : e); }
			return true;
		}

		static void Wake(Behaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.onEnabled && b.gameObject.live) { b.onEnabled = true; Call(b, "OnEnable"); }
		}

		internal static void Added(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && !loading && c.gameObject.live) Wake(b);
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (value) Wake(b);
			else if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
		}

		static IEnumerable<GameObject> Hierarchy(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray())
				foreach (GameObject g in Hierarchy(child.gameObject)) yield return g;
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (loading || go.transform.root.gameObject.prefab) return;
			foreach (GameObject g in Hierarchy(go).ToArray())
			{
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
				{
					if (nowActive && g.live) Wake(b);
					else if (!nowActive && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
				}
			}
			if (!nowActive)
				foreach (Coroutine c in coroutines)
					if (!c.owner.gameObject.activeInHierarchy) c.done = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (!owner.gameObject.live)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.lastFrame = Time.frameCount;
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { c.done = true; Debug.LogException(e); return; }
			// Only WaitForSeconds delays. Any other yielded value, including a nested coroutine or
			// WaitForEndOfFrame, resumes on the next frame, whereas Unity waits for a yielded
			// coroutine to finish.
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = Time.time + (wait != null ? wait.seconds : 0f);
		}

		// Deep-copies a hierarchy: "(Clone)" on the root's name, references into the copy remapped.
		internal static Object Clone(Object original)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			bool wasLoading = loading;
			loading = true;
			GameObject root = CloneObject(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (var pair in map.ToArray())
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				// Every instance field except [NonSerialized] ones is copied, private ones too.
				// Unity's Instantiate copies only public and [SerializeField] fields and leaves
				// the others at the values the constructor gives.
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsNotSerialized) f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
			}
			loading = wasLoading;
			if (!loading) ActivationChanged(root, true);
			return map[original];
		}

		static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			Transform s = source.transform;
			go.transform.SetLocal(parent, s.localPosition, s.localRotation, s.localScale);
			foreach (Component c in source.components.Skip(1))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in s.children) CloneObject(child.gameObject, go.transform, map);
			return go;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			// A [Serializable] class of the game's own is copied by value, as Unity serializes it.
			if (value != null && !(value is Delegate) && value.GetType().Assembly == typeof(EngineLoop).Assembly && value.GetType().IsSerializable)
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
				foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, CopyValue(f.GetValue(value), map));
				return copy;
			}
			// Other objects, a Dictionary for one, end up shared with the original; Unity does not
			// serialize dictionaries, so its clone keeps the constructor's value.
			return value;
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.time += Time.deltaTime;
			for (int pass = 0; pass < 10; pass++)
			{
				var starting = Live<Behaviour>().Where(b => b.enabled && !b.started).ToArray();
				if (starting.Length == 0) break;
				foreach (Behaviour b in starting.OrderBy(b => b.gameObject.order))
					if (!b.started && b.enabled && b.gameObject.live) { b.started = true; Call(b, "Start"); }
			}
			Broadcast("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.lastFrame < Time.frameCount && Time.time >= c.resumeAt - 1e-4f) Step(c);
			coroutines.RemoveAll(c => c.done);
			Broadcast("LateUpdate");
			Physics.Triggers();
			Input.EndFrame();
			PlayerPrefs.Flush();
			EndFrame();
		}

		static void Broadcast(string message)
		{
			foreach (Behaviour b in Live<Behaviour>().OrderBy(b => b.gameObject.order))
				if (b.started && b.enabled && b.gameObject.live && !b.destroyed) Call(b, message);
		}

		// Sends a message to every live script, as Unity does for OnApplicationPause and OnApplicationQuit.
		public static void BroadcastAll(string message, object value)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>().ToArray()) Call(b, message, value);
			PlayerPrefs.Flush();
		}

		static void EndFrame()
		{
			foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep && !g.prefab).ToArray()) DestroyNow(g);
				Application.loadedLevel = level;
				LoadScene(level);
			}
		}

		static void LoadScene(int level)
		{
			loading = true;
			try { scenes[level](); }
			finally { loading = false; }
			foreach (GameObject g in objects.Where(g => g.live).OrderBy(g => g.order).ToArray())
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray()) Wake(b);
		}

		internal static void LoadLevel(int level) { pendingLevel = level; }

		/// <summary>
		/// No OnDestroy message is sent; Unity calls OnDestroy on each script of a destroyed object
		/// that had been active.
		/// </summary>
		static void DestroyNow(Object o)
		{
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				if (c.destroyed) return;
				if (c is Behaviour && ((Behaviour)c).onEnabled) Call(c, "OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (GameObject g in Hierarchy(go).ToArray())
			{
				if (g.destroyed) continue;
				foreach (Component c in g.components)
				{
					if (c is Behaviour && ((Behaviour)c).onEnabled) { ((Behaviour)c).onEnabled = false; Call(c, "OnDisable"); }
					c.destroyed = true;
				}
				g.destroyed = true;
				objects.Remove(g);
				foreach (Coroutine c in coroutines) if (c.owner.gameObject == (object)g) c.done = true;
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		// Destroys every object, kept ones and prefabs too: a fresh start of the program.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) { g.keep = false; g.prefab = false; }
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(g);
			objects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			pendingLevel = -1;
			Resources.Clear();
			Time.time = 0;
			Application.quitRequested = false;
			PlayerPrefs.Reload();
		}

		public static void Load(int level)
		{
			Application.loadedLevel = level;
			LoadScene(level);
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / Time.deltaTime);
			for (int i = 0; i < frames && !Application.quitRequested; i++) Frame();
		}
	}
}
