// Stand-in for the engine (UnityEngine): plain, headless; just what the game's scripts call. Application, PlayerPrefs, Resources, Time, Input, Screen, Debug, settings, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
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
		/// <summary>
		/// Always true in this stub; Unity returns false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying => true;
		public static int targetFrameRate { get; set; } = -1;
		public static void LoadLevel(int index) => World.pendingLevel = index;
		/// <summary>
		/// Only prints the script; Unity's web player hands it to the hosting page to run.
		/// </summary>
		public static void ExternalEval(string script) { Console.WriteLine("ExternalEval: " + script); }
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
		/// <summary>
		/// Every Set and DeleteKey rewrites the whole file at once, unlike Unity, which keeps
		/// changes in memory until Save or quit.
		/// </summary>
		static void Set<T>(Dictionary<string, T> d, string key, T v) { Store s = S; s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key); d[key] = v; Save(); }
		public static void SetInt(string key, int value) => Set(S.ints, key, value);
		public static void SetFloat(string key, float value) => Set(S.floats, key, value);
		public static void SetString(string key, string value) => Set(S.strings, key, value);
		public static int GetInt(string key, int defaultValue = 0) => S.ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => S.floats.TryGetValue(key, out float v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => S.strings.TryGetValue(key, out string v) ? v : defaultValue;
		public static bool HasKey(string key) => S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);
		public static void DeleteKey(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); Save(); }
	}

	public static class Resources
	{
		public static Object Load(string path) => Load(path, typeof(GameObject));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type type)
		{
			if (World.resources.TryGetValue(path, out Object o) && o != null && type.IsInstanceOfType(o)) return o;
			// A path with nothing registered gives a cached placeholder named after the path's
			// last segment, where Unity returns null for a missing asset.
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
		/// <summary>
		/// Does nothing here; Unity frees unreferenced assets.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static Vector3 acceleration { get; internal set; }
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

	public static class Screen
	{
		/// <summary>
		/// Settable here, starting at a fixed size; Unity's is read-only and reports the real
		/// window.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
	}

	public static class QualitySettings
	{
		/// <summary>
		/// Fixed here; Unity reads these from the project's quality settings.
		/// </summary>
		public static string[] names { get; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int level = 3;
		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = Mathf.Clamp(index, 0, names.Length - 1);
		internal static void Reset() => level = 3;
	}

	public static class RenderSettings
	{
		public static Material skybox { get; set; }
	}

	// Attributes the scripts name: no effect here.
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
