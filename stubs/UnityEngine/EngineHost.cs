// Stand-in for the engine's player loop (not the engine's code): the host and the tests drive the game through this
// class; it keeps the scene's objects, sends the messages, runs frames, destroys objects and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		private static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static int sceneToLoad = -1;

		/// <summary>Above 0 while the engine runs game code (a frame, a message); objects made then get their messages at once.</summary>
		internal static int live;
		/// <summary>Above 0 while a builder runs; its objects get Awake/OnEnable after it returns.</summary>
		internal static int building;
		internal static int loadedLevel;

		public static bool QuitRequested { get; internal set; }

		/// <summary>What EventSystem.current.IsPointerOverGameObject() answers.</summary>
		public static bool PointerOverUI { get; set; }

		/// <summary>All live objects in the scene, active or not (not prefabs).</summary>
		public static IEnumerable<GameObject> SceneObjects
		{
			get { return objects.FindAll(o => !o.destroyed && !o.isAsset); }
		}

		/// <summary>Forgets every object (they compare equal to null, no messages), scene, coroutine, input, resource and
		/// in-memory preference; time starts at 0 and Random is seeded again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			scenes.Clear();
			Coroutine.all.Clear();
			sceneToLoad = -1;
			live = 0;
			building = 0;
			loadedLevel = 0;
			QuitRequested = false;
			PointerOverUI = false;
			Time.Reset();
			Input.Reset();
			Random.InitState(0);
			Resources.Reset();
			PlayerPrefs.UseMemory();
			AudioListener.volume = 1f;
		}

		/// <summary>Adds a scene in build order (its index is its place); build makes its objects.</summary>
		public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }

		/// <summary>Runs code that makes scene objects; they get Awake/OnEnable after it returns, with their fields set.
		/// (Objects that the host makes outside Build wait likewise for the next Step, unless Prefab takes them.)</summary>
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0) FlushPending();
		}

		/// <summary>Marks an object and its children as an asset: out of the scene, no messages, not found by Find.</summary>
		public static GameObject Prefab(GameObject root)
		{
			foreach (Transform t in root.transform.Tree())
			{
				GameObject go = t.gameObject;
				go.isAsset = true;
				go.pending = false;
				objects.Remove(go);
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb) behaviours.Remove(mb);
			}
			return root;
		}

		/// <summary>One frame: time moves by Time.deltaTime (0.02 s scaled); Start, Update, coroutines, destroys, a scene load.</summary>
		public static void Step()
		{
			live++;
			try
			{
				FlushPending();
				Time.Advance();
				Input.BeginFrame();
				// Start for behaviours that have not started (those made by a Start get theirs too).
				for (bool any = true; any;)
				{
					any = false;
					foreach (MonoBehaviour b in behaviours.ToArray())
						if (!b.started && b.awoken && !b.destroyed && b.go.Live && b.isActiveAndEnabled)
						{
							b.started = true;
							any = true;
							Call(b, "Start", null);
						}
				}
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (b.started && !b.destroyed && b.go.Live && b.isActiveAndEnabled)
						Call(b, "Update", null);
				Coroutine.RunWaiting(false);
				Coroutine.RunWaiting(true);
				DestroyQueued();
				Input.EndFrame();
				if (sceneToLoad >= 0) LoadScene();
			}
			finally { live--; }
		}

		/// <summary>Runs frames for that many (unscaled) seconds.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / Time.fixedStep);
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			go.pending = building > 0 || live == 0;
		}

		private static void FlushPending()
		{
			List<GameObject> waiting = objects.FindAll(o => o.pending);
			if (waiting.Count == 0) return;
			foreach (GameObject go in waiting) go.pending = false;
			live++;
			try
			{
				foreach (GameObject go in waiting)
					if (go.Live && go.activeInHierarchy) WakeObject(go);
			}
			finally { live--; }
		}

		private static void WakeObject(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) Wake(mb);
		}

		/// <summary>Awake (first time only) and OnEnable for a behaviour of an active object.</summary>
		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
			if (mb.enabled && !mb.enabledState && !mb.destroyed && mb.go.activeInHierarchy)
			{
				mb.enabledState = true;
				Call(mb, "OnEnable", null);
			}
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (!mb.enabledState) return;
			mb.enabledState = false;
			Call(mb, "OnDisable", null);
		}

		/// <summary>An object became active in the hierarchy: its behaviours and those of its active children wake.</summary>
		internal static void ActivateTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			WakeObject(go);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActivateTree(child.gameObject);
		}

		/// <summary>An object became inactive: OnDisable for its enabled behaviours, their coroutines stop.</summary>
		internal static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					Disable(mb);
					mb.StopAllCoroutines();
				}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) DeactivateTree(child.gameObject);
		}

		/// <summary>Finds a message by name on the most derived type (private ones and those of base types too).</summary>
		private static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(flags))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
			methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a message; an IEnumerator it returns runs as a coroutine. False when there is no such method.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return false;
			object result = InvokeMethod(mb, m, arg);
			if (result is IEnumerator routine && mb && mb.go.activeInHierarchy) Coroutine.Start(mb, routine, name);
			return true;
		}

		/// <summary>Calls a method by name and returns what it returns (for StartCoroutine(string)).</summary>
		internal static object Invoke(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Find(mb.GetType(), name);
			return m == null ? null : InvokeMethod(mb, m, arg);
		}

		private static object InvokeMethod(MonoBehaviour mb, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg };
			live++;
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
			catch (ArgumentException e) { Debug.LogException(e); return null; }
			finally { live--; }
		}

		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Scene " + index + " couldn't be loaded because it has not been added to the build settings");
				return;
			}
			sceneToLoad = index;
		}

		internal static void RequestLoad(string name)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			else sceneToLoad = index;
		}

		private static void LoadScene()
		{
			int index = sceneToLoad;
			sceneToLoad = -1;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			loadedLevel = index;
			Build(scenes[index].build);
		}

		private static void DestroyQueued()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] queued = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queued)
				{
					if (o.destroyed) continue;
					if (o is GameObject go) DestroyNow(go);
					else if (o is Component c) DestroyNow(c);
					else o.destroyed = true;
				}
			}
		}

		internal static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			if (go.Live && go.activeInHierarchy) DeactivateTree(go);
			foreach (Transform t in go.transform.Tree())
			{
				foreach (Component c in t.gameObject.components.ToArray())
					if (c is MonoBehaviour mb && mb.awoken && t.gameObject.Live && !mb.destroyed)
						Call(mb, "OnDestroy", null);
			}
			foreach (Transform t in go.transform.Tree())
			{
				GameObject g = t.gameObject;
				g.destroyed = true;
				objects.Remove(g);
				foreach (Component c in g.components)
				{
					c.destroyed = true;
					if (c is MonoBehaviour mb) { behaviours.Remove(mb); mb.StopAllCoroutines(); }
				}
			}
			go.transform.Detach();
		}

		internal static void DestroyNow(Component c)
		{
			if (c.destroyed || c is Transform) return;
			if (c is MonoBehaviour mb)
			{
				if (mb.go.Live)
				{
					Disable(mb);
					if (mb.awoken) Call(mb, "OnDestroy", null);
				}
				mb.StopAllCoroutines();
				behaviours.Remove(mb);
			}
			c.destroyed = true;
			c.go.components.Remove(c);
		}
	}
}
