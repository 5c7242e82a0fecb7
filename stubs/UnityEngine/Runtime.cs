// Stand-in for Unity's runtime services (the Unity 4 engine is not available): Time, Input, KeyCode,
// Debug, Application, Screen, PlayerPrefs (kept in the data folder named by GAME_DATA_DIR),
// Resources (the host's registered assets and the files of src/Resources) and LayerMask.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// unscaledDeltaTime, realtimeSinceStartup and fixedDeltaTime just repeat the frame clock
		/// in this stub, while Unity measures real time apart from timeScale and sets the fixed
		/// physics step on its own.
		/// </summary>
		public static float unscaledDeltaTime { get { return deltaTime; } }
		public static float realtimeSinceStartup { get { return time; } }
		public static float timeSinceLevelLoad { get { return time; } }
		public static float fixedDeltaTime { get { return deltaTime; } }
		public static float timeScale { get; set; }
		public static int frameCount { get; private set; }

		internal static void Reset() { time = 0f; deltaTime = Engine.__FRAME_DURATION; timeScale = 1f; frameCount = 0; }
		internal static void Advance(float dt) { deltaTime = dt; time += dt; frameCount++; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, KeypadPlus = 270, KeypadEnter = 271,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
		internal static readonly HashSet<int> _mousePressed = new HashSet<int>();
		static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
		static readonly HashSet<int> _mouseDown = new HashSet<int>();

		public static Vector3 mousePosition { get; internal set; }
		public static bool anyKeyDown { get { return _down.Count > 0 || _mouseDown.Count > 0; } }

		// A key pressed by the host is down during the next frame only.
		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
		/// <summary>
		/// GetKey is true only in the frame a key was pressed, unlike Unity, where it stays true
		/// for as long as the key is held; GetMouseButton acts the same way, and GetKeyUp and
		/// GetMouseButtonUp always give false here.
		/// </summary>
		public static bool GetKey(KeyCode key) { return _down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetMouseButtonDown(int button) { return _mouseDown.Contains(button); }
		public static bool GetMouseButton(int button) { return _mouseDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return false; }
		/// <summary>
		/// Every axis reads 0 in this stub, whereas Unity returns the value of the named input
		/// axis.
		/// </summary>
		public static float GetAxis(string axisName) { return 0f; }

		internal static void Reset() { _pressed.Clear(); _mousePressed.Clear(); _down.Clear(); _mouseDown.Clear(); mousePosition = Vector3.zero; }
		internal static void BeginFrame()
		{
			_down.UnionWith(_pressed);
			_mouseDown.UnionWith(_mousePressed);
			_pressed.Clear();
			_mousePressed.Clear();
		}
		internal static void EndFrame() { _down.Clear(); _mouseDown.Clear(); }
	}

	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		/// <summary>
		/// Fixed at false here, while Unity reports true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Write(LogType.Log, message, null); }
		public static void Log(object message, Object context) { Write(LogType.Log, message, context); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, context); }
		public static void LogError(object message) { Write(LogType.Error, message, null); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message, context); }
		public static void LogException(Exception exception) { LogException(exception, null); }
		public static void LogException(Exception exception, Object context)
		{
			Engine.Exceptions.Add(exception);
			Write(LogType.Exception, string.Join("\n", exception.ToString().Split('\n').Where(l => !l.Contains(" System.Reflection."))), context);
		}
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void Break() { }

		static void Write(LogType type, object message, Object context)
		{
			string prefix = type == LogType.Log ? string.Empty : type + ": ";
			Engine.LogHandler(type, prefix + (message == null ? "Null" : message.ToString()));
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get { return Engine.LoadedSceneName; } }
		public static string persistentDataPath { get { return PlayerPrefs.DataFolder; } }
		/// <summary>
		/// The program's base directory stands in here, whereas Unity's dataPath points at the
		/// player's own data folder, and platform is fixed at LinuxPlayer whatever the host.
		/// </summary>
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; }

		public static void LoadLevel(string name) { Engine.RequestScene(name, null); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation();
			Engine.RequestScene(name, op);
			return op;
		}
		public static void Quit() { Engine.RequestQuit(); }
		/// <summary>
		/// Only logs the address here, while Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void ExternalEval(string script) { }
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
		public override string ToString() { return width + " x " + height; }
	}

	public static class Screen
	{
		static readonly Resolution[] __resolutions =
		{
			new Resolution { width = 1024, height = 768, refreshRate = 60 },
			new Resolution { width = 1280, height = 720, refreshRate = 60 },
			new Resolution { width = 1600, height = 900, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 },
		};
		static Resolution _current;

		public static int width { get { return _current.width; } }
		public static int height { get { return _current.height; } }
		public static bool fullScreen { get; set; }
		public static Resolution currentResolution { get { return _current; } }
		/// <summary>
		/// A fixed list of four modes, whereas Unity lists the modes the monitor supports.
		/// </summary>
		public static Resolution[] resolutions { get { return (Resolution[])__resolutions.Clone(); } }
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			_current = new Resolution { width = width, height = height, refreshRate = 60 };
			fullScreen = fullscreen;
		}
		internal static void Reset() { SetResolution(1280, 720, false); }
	}

	/// <summary>Kept in PlayerPrefs.txt of the data folder (GAME_DATA_DIR), one "type key value" line each.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public static string DataFolder
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CampGame");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		static string FilePath { get { return Path.Combine(DataFolder, "PlayerPrefs.txt"); } }

		internal static void Reload()
		{
			_values.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split(new[] { '\t' }, 3);
				if (parts.Length < 3) continue;
				string value = parts[2].Replace("\\n", "\n").Replace("\\t", "\t");
				_values[parts[1]] = parts[0] == "i" ? int.Parse(value) : parts[0] == "f" ? (object)float.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : value;
			}
		}

		public static void Save()
		{
			File.WriteAllLines(FilePath, _values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t"
				+ Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture).Replace("\t", "\\t").Replace("\n", "\\n")));
		}

		/// <summary>
		/// Every set, DeleteKey and DeleteAll rewrites the whole file at once here, whereas Unity
		/// keeps changes in memory until Save is called or the application quits.
		/// </summary>
		static void Set(string key, object value) { _values[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) { object v; return _values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return _values.ContainsKey(key); }
		public static void DeleteKey(string key) { _values.Remove(key); Save(); }
		public static void DeleteAll() { _values.Clear(); Save(); }
	}

	public static class Resources
	{
		static readonly string[] __textExtensions = { ".txt", ".csv", ".bytes", ".json", ".xml" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Engine.GetResource(path);
			if (asset == null)
			{
				string file = __textExtensions.Select(ext => Path.Combine(AppContext.BaseDirectory, "Resources", path + ext)).FirstOrDefault(File.Exists);
				if (file != null)
				{
					asset = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
					Engine.RegisterResource(path, asset);
				}
			}
			return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}

	public struct LayerMask
	{
		public static readonly List<string> __layerNames = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public int value;
		public static int NameToLayer(string layerName) { return __layerNames.IndexOf(layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < __layerNames.Count ? __layerNames[layer] : string.Empty; }
	}
}
