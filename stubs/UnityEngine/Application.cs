// Stand-in for the engine (UnityEngine): plain, headless; just what the game's scripts call. Application, PlayerPrefs, Resources, Time, Input, Screen, Debug, settings, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17 }

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".tapgame", "data");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static string dataPath => AppContext.BaseDirectory;
		public static string temporaryCachePath => Path.GetTempPath();
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName => loadedLevel.ToString();
		public static bool isPlaying => true;
		public static bool isEditor => false;
		public static bool isMobilePlatform => false;
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static string version => "0.6.11";
		public static void LoadLevel(int index) => World.pendingLevel = index;
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void ExternalEval(string script) { Console.WriteLine("ExternalEval: " + script); }
		public static void ExternalCall(string function, params object[] args) { Console.WriteLine("ExternalCall: " + function + "(" + string.Join(", ", args) + ")"); }
		public static void Quit() { World.quit = true; }
	}

	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>(); public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>(); public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>(); }
		static Store store;
		static readonly JsonSerializerOptions opts = new JsonSerializerOptions { NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals };
		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
		static Store S { get { if (store == null) Load(); return store; } }
		internal static void Load()
		{
			store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), opts) : new Store();
		}
		public static void Save()
		{
			string tmp = FilePath + ".tmp";
			File.WriteAllText(tmp, JsonSerializer.Serialize(S, opts));
			File.Move(tmp, FilePath, true);
		}
		static void Set<T>(Dictionary<string, T> d, string key, T v) { Store s = S; s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key); d[key] = v; Save(); }
		public static void SetInt(string key, int value) => Set(S.ints, key, value);
		public static void SetFloat(string key, float value) => Set(S.floats, key, value);
		public static void SetString(string key, string value) => Set(S.strings, key, value);
		public static int GetInt(string key, int defaultValue = 0) => S.ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => S.floats.TryGetValue(key, out float v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => S.strings.TryGetValue(key, out string v) ? v : defaultValue;
		public static bool HasKey(string key) => S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);
		public static void DeleteKey(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); Save(); }
		public static void DeleteAll() { store = new Store(); Save(); }
	}

	public static class Resources
	{
		public static Object Load(string path) => Load(path, typeof(GameObject));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type type)
		{
			if (World.resources.TryGetValue(path, out Object o) && o != null && type.IsInstanceOfType(o)) return o;
			if (!World.placeholders.TryGetValue((path, type), out o) || o == null)
			{
				string n = path.Substring(path.LastIndexOf('/') + 1);
				if (type == typeof(GameObject) || type == typeof(Object)) { GameObject g = new GameObject(n) { outside = true }; o = g; }
				else if (typeof(Component).IsAssignableFrom(type)) { GameObject g = new GameObject(n) { outside = true }; o = g.AddComponent(type); }
				else { o = (Object)Activator.CreateInstance(type, true); o.name = n; }
				World.placeholders[(path, type)] = o;
			}
			return o;
		}
		public static Object[] LoadAll(string path) => new Object[0];
		public static void UnloadUnusedAssets() { }
		public static void UnloadAsset(Object asset) { }
	}

	public class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup => unscaledTime;
		public static float timeSinceLevelLoad => time - World.levelLoadTime;
		public static float smoothDeltaTime => deltaTime;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKey(KeyCode key) => held.Contains(key) || down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => false;
		public static bool anyKeyDown => down.Count > 0;
		public static bool anyKey => down.Count > 0 || held.Count > 0;
		public static Vector3 acceleration => Vector3.zero;
		public static Vector3 mousePosition => Vector3.zero;
		public static int touchCount => 0;
		public static Touch[] touches => new Touch[0];
		public static Touch GetTouch(int i) => throw new ArgumentOutOfRangeException(nameof(i));
		public static bool GetMouseButton(int b) => false;
		public static bool GetMouseButtonDown(int b) => false;
		public static bool GetMouseButtonUp(int b) => false;
		public static float GetAxis(string axis) => 0f;
		public static bool multiTouchEnabled { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32, Delete = 127,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter = 271,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static float dpi => 160f;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}
	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void Log(object message, Object context) => Log(message);
		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
		public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
		public static void LogException(Exception e, Object context) => LogException(e);
		public static void DrawLine(Vector3 a, Vector3 b, Color c = default(Color), float d = 0) { }
		public static void DrawRay(Vector3 a, Vector3 b, Color c = default(Color), float d = 0) { }
		public static void Break() { }
		public static bool isDebugBuild => true;
	}

	public static class QualitySettings
	{
		public static string[] names { get; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int level = 3;
		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index) => SetQualityLevel(index, true);
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = Mathf.Clamp(index, 0, names.Length - 1);
		internal static void Reset() => level = 3;
		public static int vSyncCount { get; set; }
		public static int antiAliasing { get; set; }
	}

	public static class RenderSettings
	{
		public static Material skybox { get; set; }
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static Color ambientLight { get; set; }
	}

	// Attributes the scripts name: no effect here.
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } public RequireComponent(Type t, Type t2) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
	[AttributeUsage(AttributeTargets.Field)] public abstract class PropertyAttribute : Attribute { }
}
