// Stand-in for the Unity engine's device and settings side: Screen, Input (the mouse and keys
// that Host sets), PlayerPrefs (kept in Host.prefsFile when one is named), Resources (the prefabs
// Host registers), QualitySettings, Debug (to Host.log) and RuntimePlatform.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

public enum KeyCode {
	None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
	Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
	A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
	UpArrow = 273, DownArrow, RightArrow, LeftArrow
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public static class Screen {
	public static int width { get; internal set; }
	public static int height { get; internal set; }
	public static float dpi { get; internal set; }
}

public static class Input {
	public static Vector3 mousePosition { get; internal set; }
	internal static bool held, wasHeld, pressed;
	internal static int nextTouchCount = -1, touchOverride = -1;
	internal static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();

	internal static void Reset () {
		mousePosition = Vector3.zero;
		held = wasHeld = pressed = false;
		nextTouchCount = touchOverride = -1;
		nextKeys.Clear();
		keys.Clear();
		lastKeys.Clear();
	}

	internal static void BeginFrame () {
		pressed = held && !wasHeld;
		wasHeld = held;
		touchOverride = nextTouchCount;
		nextTouchCount = -1;
		lastKeys = keys;
		keys = nextKeys;
		nextKeys = new HashSet<KeyCode>();
	}

	/// <summary>
	/// A held mouse counts as one touch here; in Unity the mouse makes no touches, so touchCount
	/// stays 0 without a touch screen.
	/// </summary>
	public static int touchCount { get { return touchOverride >= 0 ? touchOverride : held ? 1 : 0; } }
	/// <summary>
	/// Only button 0 exists here, so other indexes give false; Unity also reports the right and
	/// middle buttons.
	/// </summary>
	public static bool GetMouseButton (int button) { return button == 0 && held; }
	public static bool GetMouseButtonDown (int button) { return button == 0 && pressed; }
	public static bool GetKey (KeyCode key) { return keys.Contains(key); }
	public static bool GetKeyDown (KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
}

public static class PlayerPrefs {
	static Dictionary<string, object> values = new Dictionary<string, object>();
	static string loadedFrom;

	internal static void Forget () {
		values.Clear();
		loadedFrom = null;
	}

	static Dictionary<string, object> Values () {
		if (Host.prefsFile != loadedFrom) {
			values.Clear();
			loadedFrom = Host.prefsFile;
			if (loadedFrom != null && File.Exists(loadedFrom))
				foreach (string line in File.ReadAllLines(loadedFrom)) {
					string[] f = line.Split('\t');
					if (f.Length != 3) continue;
					string v = Uri.UnescapeDataString(f[2]);
					values[Uri.UnescapeDataString(f[1])] = f[0] == "int" ? int.Parse(v) : f[0] == "float" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
				}
		}
		return values;
	}

	static void Set (string key, object value) {
		Values()[key] = value;
		// Every change rewrites the whole file at once; Unity keeps changes in memory until Save
		// is called or the player quits.
		Save();
	}
	static T Get<T> (string key, T defaultValue) {
		object v;
		return Values().TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
	}

	public static void SetInt (string key, int value) { Set(key, value); }
	public static void SetString (string key, string value) { Set(key, value); }
	public static int GetInt (string key, int defaultValue = 0) { return Get(key, defaultValue); }
	public static string GetString (string key, string defaultValue = "") { return Get(key, defaultValue); }
	public static bool HasKey (string key) { return Values().ContainsKey(key); }
	public static void DeleteAll () {
		Values().Clear();
		Save();
	}

	public static void Save () {
		if (Host.prefsFile == null) return;
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, object> pair in Values()) {
			string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
			string text = pair.Value is float ? ((float)pair.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : pair.Value.ToString();
			lines.Add(type + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(text));
		}
		File.WriteAllLines(Host.prefsFile, lines);
	}
}

public static class Resources {
	public static Object Load (string path) {
		GameObject prefab;
		return Host.prefabs.TryGetValue(path, out prefab) ? prefab : null;
	}
	public static Object Load (string path, Type systemTypeInstance) {
		Object asset = Load(path);
		return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
	}
}

public static class QualitySettings {
	/// <summary>
	/// A plain field: setting it changes nothing, where in Unity it changes the multisample count.
	/// </summary>
	public static int antiAliasing;
}

public static class Debug {
	public static void Log (object message) { Write(message); }
	public static void Log (object message, Object context) { Write(message); }
	public static void LogWarning (object message) { Write("Warning: " + message); }
	public static void LogWarning (object message, Object context) { Write("Warning: " + message); }
	public static void LogError (object message) { Write("Error: " + message); }
	public static void LogError (object message, Object context) { Write("Error: " + message); }
	/// <summary>
	/// Does nothing; in the Unity editor it pauses play.
	/// </summary>
	public static void Break () {}

	static void Write (object message) {
		if (Host.log != null) Host.log(message == null ? "Null" : message.ToString());
	}
}
}
