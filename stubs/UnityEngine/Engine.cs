// The stand-in engine's own loop (Unity 4 is not available; this is not a Unity API): it keeps the live
// objects, calls Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable and OnDestroy in
// Unity's order, resumes coroutines and Invokes, destroys at the end of the frame and switches scenes.
// The host and the tests drive it: they register scenes and resources, press keys, and run frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame advances the clock by this fixed 0.05 s, so twenty frames make one second.
		/// Unity's own frame time varies from frame to frame.
		/// </summary>
		public const float __FRAME_DURATION = 0.05f;

		static readonly List<GameObject> _gameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<Timer> _timers = new List<Timer>();
		static readonly List<KeyValuePair<Object, float>> _toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Object> _resources = new Dictionary<string, Object>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> _methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static string _sceneToLoad;
		static AsyncOperation _sceneLoading;
		static int _suspended;

		class Timer
		{
			public float Time, Repeat;
			public Component Owner;
			public string Name;
			public Action Action;
		}

		/// <summary>While true, new GameObjects are assets (prefabs): outside any scene, never awoken.</summary>
		public static bool CreatingAssets { get; set; }
		public static bool QuitRequested { get; private set; }
		public static string LoadedSceneName { get; private set; }
		public static Action<LogType, string> LogHandler = (type, message) => Console.WriteLine(message);
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>Forgets every object, scene, resource, key and timer; the data folder is read again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in _gameObjects)
			{
				go._destroyed = true;
				foreach (Component c in go._components) c._destroyed = true;
			}
			_gameObjects.Clear();
			_behaviours.Clear();
			_coroutines.Clear();
			_timers.Clear();
			_toDestroy.Clear();
			_scenes.Clear();
			_resources.Clear();
			Exceptions.Clear();
			_sceneToLoad = null;
			_sceneLoading = null;
			_suspended = 0;
			CreatingAssets = false;
			QuitRequested = false;
			LoadedSceneName = null;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
			Screen.Reset();
		}

		public static void RegisterScene(string name, Action build) { _scenes[name] = build; }
		public static void RegisterResource(string path, Object asset) { _resources[path] = asset; }
		internal static Object GetResource(string path) { Object o; return _resources.TryGetValue(path, out o) ? o : null; }
		public static bool HasScene(string name) { return _scenes.ContainsKey(name); }

		/// <summary>Loads a registered scene at once: the current one is destroyed, the new one built and awoken.</summary>
		public static void LoadScene(string name)
		{
			Action build;
			if (!_scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in _gameObjects.ToArray())
				if (go._IsLive && go.transform.parent == null && !go._dontDestroyOnLoad)
					DestroyNow(go);
			LoadedSceneName = name;
			_suspended++;
			var before = new HashSet<GameObject>(_gameObjects);
			try { build(); }
			finally { _suspended--; }
			foreach (GameObject go in _gameObjects.ToArray())
				if (!before.Contains(go) && go.transform.parent == null)
					Sync(go);
		}

		internal static void RequestScene(string name, AsyncOperation op)
		{
			if (!_scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			_sceneToLoad = name;
			_sceneLoading = op;
		}

		public static void RequestQuit()
		{
			if (QuitRequested) return;
			foreach (GameObject go in LiveGameObjects().ToArray())
				go.SendMessage("OnApplicationQuit", null, SendMessageOptions.DontRequireReceiver);
			QuitRequested = true;
		}

		public static void PressKey(KeyCode key) { Input._pressed.Add(key); }
		public static void PressMouseButton(int button) { Input._mousePressed.Add(button); }
		public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }

		/// <summary>Runs frames until the given time has passed (at least one frame).</summary>
		public static void Run(float seconds)
		{
			float end = Time.time + seconds - __FRAME_DURATION * 0.5f;
			do Frame(); while (Time.time < end && !QuitRequested);
		}

		/// <summary>One frame: Start, FixedUpdate, Update, coroutines and Invokes, LateUpdate, destroys, scene change.</summary>
		public static void Frame()
		{
			Time.Advance(__FRAME_DURATION);
			Input.BeginFrame();
			foreach (MonoBehaviour b in _behaviours.ToArray())
				if (!b._started && b._onEnabled && b.isActiveAndEnabled)
				{
					b._started = true;
					Call(b, "Start");
				}
			// FixedUpdate runs exactly once per frame here, just before Update. Unity runs it once
			// per fixed time step, which can be zero, one or several times in a frame.
			foreach (MonoBehaviour b in Updatable()) Call(b, "FixedUpdate");
			foreach (MonoBehaviour b in Updatable()) Call(b, "Update");
			foreach (Coroutine c in _coroutines.ToArray())
				if (!c._done && c._owner._IsRunnable && c.IsReady) c.Step();
			_coroutines.RemoveAll(c => c._done || !c._owner._IsRunnable);
			foreach (Timer t in _timers.ToArray())
			{
				if (Time.time < t.Time || !_timers.Contains(t)) continue;
				if (t.Repeat >= 0f) t.Time += Mathf.Max(t.Repeat, __FRAME_DURATION); else _timers.Remove(t);
				if (t.Owner != null && t.Owner.gameObject.activeInHierarchy) t.Action();
			}
			foreach (MonoBehaviour b in Updatable()) Call(b, "LateUpdate");
			foreach (var pair in _toDestroy.ToArray())
				if (pair.Value <= Time.time)
				{
					_toDestroy.Remove(pair);
					DestroyNow(pair.Key);
				}
			Input.EndFrame();
			if (_sceneToLoad != null)
			{
				string scene = _sceneToLoad;
				AsyncOperation op = _sceneLoading;
				_sceneToLoad = null;
				_sceneLoading = null;
				LoadScene(scene);
				if (op != null) op.isDone = true;
			}
		}

		static IEnumerable<MonoBehaviour> Updatable()
		{
			return _behaviours.Where(b => b._started && b.isActiveAndEnabled).ToArray();
		}

		internal static void Register(GameObject go) { _gameObjects.Add(go); }
		internal static void Register(Component c)
		{
			var b = c as MonoBehaviour;
			if (b != null && !c.gameObject._isAsset) _behaviours.Add(b);
		}

		public static IEnumerable<GameObject> LiveGameObjects() { return _gameObjects.Where(go => go._IsLive); }

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			if (typeof(GameObject).IsAssignableFrom(type))
				return LiveGameObjects().Where(go => go.activeInHierarchy).ToArray();
			return LiveGameObjects().Where(go => go.activeInHierarchy)
				.SelectMany(go => go._components.Where(c => !c._destroyed && type.IsInstanceOfType(c))).ToArray();
		}

		/// <summary>Brings every behaviour of the object and its children in line with its active and enabled state.</summary>
		internal static void Sync(GameObject root)
		{
			if (_suspended > 0 || !root._IsLive) return;
			foreach (GameObject go in root.SelfAndDescendants(true).ToArray())
			{
				bool active = go.activeInHierarchy;
				foreach (Component c in go._components.ToArray())
				{
					var b = c as MonoBehaviour;
					if (b == null || b._destroyed || go._destroyed) continue;
					if (active && !b._awoken)
					{
						b._awoken = true;
						Call(b, "Awake");
					}
					bool shouldBeEnabled = b._awoken && b.isActiveAndEnabled;
					if (shouldBeEnabled && !b._onEnabled)
					{
						b._onEnabled = true;
						Call(b, "OnEnable");
					}
					else if (!shouldBeEnabled && b._onEnabled)
					{
						b._onEnabled = false;
						Call(b, "OnDisable");
					}
					if (!active) StopCoroutines(b, co => true);
				}
			}
		}

		internal static void Suspend(bool suspend) { _suspended += suspend ? 1 : -1; }

		internal static void ScheduleDestroy(Object obj, float t) { _toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj._destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform._children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go._components.ToArray())
					DestroyComponent(c);
				go._destroyed = true;
				if (go.transform.parent != null) go.transform.parent._children.Remove(go.transform);
				_gameObjects.Remove(go);
				return;
			}
			var comp = obj as Component;
			if (comp != null)
			{
				DestroyComponent(comp);
				comp.gameObject._components.Remove(comp);
				return;
			}
			obj._destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			var b = c as MonoBehaviour;
			if (b != null)
			{
				if (b._onEnabled)
				{
					b._onEnabled = false;
					Call(b, "OnDisable");
				}
				if (b._awoken) Call(b, "OnDestroy");
				StopCoroutines(b, co => true);
				CancelInvoke(b, null);
				_behaviours.Remove(b);
			}
			c._destroyed = true;
		}

		internal static void StartCoroutine(Coroutine c)
		{
			c.Step();
			if (!c._done) _coroutines.Add(c);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (Coroutine c in _coroutines)
				if (c._owner == (object)owner && match(c)) c._done = true;
		}

		internal static void Invoke(MonoBehaviour owner, string name, float time, float repeat)
		{
			MethodInfo m = FindMessage(owner.GetType(), name);
			if (m == null)
			{
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.", owner);
				return;
			}
			AddTimer(owner, name, time, repeat, () => Invoke(owner, m, null));
		}

		/// <summary>Runs an action after a delay while its owner lives (Invoke, animation events).</summary>
		internal static void AddTimer(Component owner, string name, float delay, float repeat, Action action)
		{
			_timers.Add(new Timer { Owner = owner, Name = name, Time = Time.time + delay - __FRAME_DURATION * 0.5f, Repeat = repeat, Action = action });
		}

		internal static void CancelInvoke(Component owner, string name)
		{
			_timers.RemoveAll(t => t.Owner == (object)owner && (name == null || t.Name == name));
		}

		internal static bool IsInvoking(Component owner, string name)
		{
			return _timers.Any(t => t.Owner == (object)owner && t.Name == name);
		}

		// Unity finds message methods by name, whatever their access level, in the class or its bases.
		internal static MethodInfo FindMessage(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (_methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(mi => mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition)
					.OrderBy(mi => mi.GetParameters().Length).FirstOrDefault();
			_methods[key] = m;
			return m;
		}

		static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMessage(b.GetType(), name);
			if (m != null && m.GetParameters().Length == 0) Invoke(b, m, null);
		}

		// Like Unity, an exception in a script is logged and the frame goes on.
		internal static void Invoke(Object target, MethodInfo m, object[] args)
		{
			try
			{
				object ret = m.Invoke(target, args);
				var routine = ret as System.Collections.IEnumerator;
				var b = target as MonoBehaviour;
				if (routine != null && b != null && (m.Name == "Start" || m.Name == "OnEnable" || m.ReturnType == typeof(System.Collections.IEnumerator)))
					b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException, target); }
		}
	}
}
