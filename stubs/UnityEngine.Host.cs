// Stand-in for the Unity engine's player: the Host class that the start program and tests drive
// (scenes, prefabs, frames, device input), Time, Application, the player loop, coroutines and Invoke.
// Script messages are found by reflection; an exception in a script is logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public static class Host {
	public static string prefsFile;
	public static Action<string> log = Console.WriteLine;
	public static Action<int> onUpdate;
	// The device's input reaches the GUI before the scripts' Update.
	public static Action onInput;
	public static Action onReset;
	public static int frameCount;
	public static bool quitRequested;

	internal class Invocation {
		internal MonoBehaviour owner;
		internal string name;
		internal double at;
	}

	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
	internal static List<MonoBehaviour> pendingAwakes = new List<MonoBehaviour>();
	internal static List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
	internal static List<Coroutine> routines = new List<Coroutine>();
	internal static List<Invocation> invokes = new List<Invocation>();
	internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
	internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	internal static int assetDepth, deferAwake, fixedCount, pendingLevel = -1;
	internal static bool inGUI;
	static bool levelLoaded;
	static int ticks;
	static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

	internal static double now { get { return ticks / 60.0; } }

	public static void Reset () {
		foreach (GameObject go in objects) Forget(go);
		foreach (GameObject go in prefabs.Values) Forget(go);
		objects.Clear();
		behaviours.Clear();
		pendingAwakes.Clear();
		pendingDestroys.Clear();
		routines.Clear();
		invokes.Clear();
		scenes.Clear();
		prefabs.Clear();
		assetDepth = deferAwake = fixedCount = ticks = frameCount = 0;
		pendingLevel = -1;
		levelLoaded = quitRequested = false;
		Application.loadedLevel = 0;
		Application.loadedLevelName = "";
		SetScreen(1024, 768, 132);
		Input.Reset();
		PlayerPrefs.Forget();
		Physics.Reset();
		GUI.labels.Clear();
		// Seeded anew on each start, as the engine's is.
		Random.Seed(Environment.TickCount);
		if (onReset != null) onReset();
	}

	static void Forget (GameObject go) {
		go.destroyed = true;
		foreach (Component c in go.components) c.destroyed = true;
		foreach (Transform child in go.transform.children) Forget(child.gameObject);
	}

	public static void AddScene (string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

	public static GameObject Prefab (string name, Action<GameObject> build) {
		assetDepth++;
		try {
			GameObject root = new GameObject(name);
			build(root);
			prefabs[name] = root;
			return root;
		} finally {
			assetDepth--;
		}
	}

	public static void LoadScene (int index) {
		pendingLevel = -1;
		foreach (GameObject go in objects.ToArray())
			if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
		Application.loadedLevel = index;
		Application.loadedLevelName = scenes[index].Key;
		deferAwake++;
		try {
			scenes[index].Value();
		} finally {
			deferAwake--;
		}
		RunPendingAwakes();
		if (levelLoaded)
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnLevelWasLoaded", index);
		levelLoaded = true;
	}

	public static void Step () {
		frameCount++;
		Input.BeginFrame();
		RunStarts();
		// One FixedUpdate runs every frame and Physics.Simulate is given 1/60 s; Unity runs as
		// many fixed steps as elapsed time needs, possibly none or several, each 0.02 s by
		// default.
		fixedCount++;
		CallAll("FixedUpdate");
		Physics.Simulate(Time.fixedDeltaTime);
		Resume(true);
		if (onInput != null) Guard(onInput);
		CallAll("Update");
		Resume(false);
		RunInvokes();
		if (onUpdate != null) Guard(() => onUpdate(frameCount));
		CallAll("LateUpdate");
		GUI.labels.Clear();
		GUI.color = Color.white;
		inGUI = true;
		// OnGUI runs once per frame here; Unity calls it at least twice a frame, for layout and
		// repaint, and again for each input event.
		CallAll("OnGUI");
		inGUI = false;
		foreach (KeyValuePair<Object, double> p in pendingDestroys.ToArray())
			if (now + 1e-6 >= p.Value) {
				pendingDestroys.Remove(p);
				DestroyNow(p.Key);
			}
		if (pendingLevel >= 0) LoadScene(pendingLevel);
		ticks++;
	}

	public static void Run (int frames) {
		for (int i = 0; i < frames; i++) Step();
	}

	public static void SetScreen (int width, int height, float dpi) {
		Screen.width = width;
		Screen.height = height;
		Screen.dpi = dpi;
	}
	public static void SetMouse (float x, float y, bool down) {
		Input.mousePosition = new Vector3(x, y, 0f);
		Input.held = down;
	}
	public static void SetTouchCount (int n) { Input.nextTouchCount = n; }
	public static void PressKey (KeyCode key) { Input.nextKeys.Add(key); }

	static bool Runs (MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.go.activeInHierarchy; }

	static void RunStarts () {
		for (bool any = true; any; ) {
			any = false;
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.started && mb.awoken && Runs(mb)) {
					mb.started = any = true;
					IEnumerator routine = Call(mb, "Start", null) as IEnumerator;
					if (routine != null) StartCoroutine(mb, routine, null);
				}
		}
	}

	static void CallAll (string message) {
		foreach (MonoBehaviour mb in behaviours.ToArray())
			if (mb.started && Runs(mb)) Call(mb, message, null);
	}

	internal static void Awake (MonoBehaviour mb) {
		mb.awoken = true;
		Call(mb, "Awake", null);
	}

	internal static void RunPendingAwakes () {
		while (deferAwake == 0 && pendingAwakes.Count > 0) {
			MonoBehaviour[] list = pendingAwakes.ToArray();
			pendingAwakes.Clear();
			foreach (MonoBehaviour mb in list)
				if (!mb.destroyed && !mb.awoken && mb.go.activeInHierarchy) Awake(mb);
		}
	}

	internal static void ActivationChanged (GameObject go) {
		if (go.isAsset) return;
		foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true)) {
			if (!go.activeInHierarchy) StopRoutines(mb);
			else if (!mb.awoken && mb.go.activeInHierarchy) {
				if (deferAwake > 0) pendingAwakes.Add(mb);
				else Awake(mb);
			}
		}
	}

	internal static void DestroyNow (Object o) {
		if (o == null) return;
		GameObject go = o as GameObject;
		Component component = o as Component;
		if (go != null) {
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			go.transform.Attach(null);
			objects.Remove(go);
		} else if (component != null) {
			// Destroying a Transform is silently skipped; Unity refuses it too but logs an error.
			if (!(component is Transform)) DestroyComponent(component);
			return;
		}
		o.destroyed = true;
	}

	static void DestroyComponent (Component c) {
		MonoBehaviour mb = c as MonoBehaviour;
		if (mb != null && mb.awoken) Call(mb, "OnDestroy", null);
		c.destroyed = true;
		if (c is Transform) return;
		c.go.components.Remove(c);
		if ((object)mb == null) return;
		behaviours.Remove(mb);
		StopRoutines(mb);
		invokes.RemoveAll(i => i.owner == mb);
	}

	internal static MethodInfo Method (Type type, string name, bool hasArg) {
		MethodInfo found;
		if (methods.TryGetValue((type, name, hasArg), out found)) return found;
		for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				int count = m.GetParameters().Length;
				if (m.Name == name && !m.IsGenericMethodDefinition && count <= 1 && (found == null || count == (hasArg ? 1 : 0))) found = m;
			}
		return methods[(type, name, hasArg)] = found;
	}

	internal static object Call (Component target, string name, object value) {
		MethodInfo m = Method(target.GetType(), name, value != null);
		if (m == null) return null;
		ParameterInfo[] ps = m.GetParameters();
		object[] args = null;
		if (ps.Length == 1) {
			Type type = ps[0].ParameterType;
			args = new object[] { value ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : type.IsValueType ? Activator.CreateInstance(type) : null) };
		}
		try {
			return m.Invoke(target, args);
		} catch (Exception e) {
			Report(e is TargetInvocationException ? e.InnerException : e);
			return null;
		}
	}

	static void Guard (Action action) {
		try {
			action();
		} catch (Exception e) {
			Report(e);
		}
	}

	static void Report (Exception e) { Debug.LogError("Exception: " + e); }

	internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine, string name) {
		Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
		Advance(c);
		if (!c.done) routines.Add(c);
		return c;
	}

	internal static void StopRoutines (MonoBehaviour owner) {
		foreach (Coroutine c in routines) if (c.owner == owner) c.done = true;
	}

	static void Advance (Coroutine c) {
		try {
			if (!c.routine.MoveNext()) {
				c.done = true;
				return;
			}
		} catch (Exception e) {
			Report(e);
			c.done = true;
			return;
		}
		c.wait = c.routine.Current;
		c.frame = frameCount;
		c.fixedMark = fixedCount;
		WaitForSeconds seconds = c.wait as WaitForSeconds;
		if (seconds != null) c.until = now + seconds.seconds;
	}

	static bool Ready (Coroutine c, bool fixedPhase) {
		if (c.wait is WaitForFixedUpdate) return fixedPhase && fixedCount > c.fixedMark;
		if (fixedPhase) return false;
		Coroutine inner = c.wait as Coroutine;
		if (inner != null) return inner.done;
		return frameCount > c.frame && (!(c.wait is WaitForSeconds) || now + 1e-6 >= c.until);
	}

	static void Resume (bool fixedPhase) {
		foreach (Coroutine c in routines.ToArray()) {
			if (c.owner.destroyed) c.done = true;
			if (!c.done && Ready(c, fixedPhase)) Advance(c);
		}
		routines.RemoveAll(c => c.done);
	}

	static void RunInvokes () {
		foreach (Invocation i in invokes.ToArray())
			if (now + 1e-6 >= i.at && invokes.Remove(i)) Call(i.owner, i.name, null);
	}
}

public sealed class Coroutine : YieldInstruction {
	internal MonoBehaviour owner;
	internal IEnumerator routine;
	internal string name;
	internal bool done;
	internal object wait;
	internal double until;
	internal int frame, fixedMark;
}

public static class Time {
	public static float time { get { return (float)Host.now; } }
	/// <summary>
	/// Always 1/60 s, the same tick that Time.time advances by on each Step; Unity measures how
	/// long the last frame really took.
	/// </summary>
	public static float deltaTime { get { return 1f / 60f; } }
	public static float fixedDeltaTime { get { return 1f / 60f; } }
}

public static class Application {
	public static int loadedLevel { get; internal set; }
	public static string loadedLevelName { get; internal set; }
	public static int levelCount { get { return Host.scenes.Count; } }
	/// <summary>
	/// Fixed whatever the machine; Unity reports the platform it runs on.
	/// </summary>
	public static RuntimePlatform platform { get { return RuntimePlatform.OSXPlayer; } }
	public static string streamingAssetsPath { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

	public static void LoadLevel (int index) {
		if (index < 0 || index >= levelCount) Debug.LogError("Level " + index + " couldn't be loaded");
		else Host.pendingLevel = index;
	}
	/// <summary>
	/// Only sets a flag for the driving program to read; Unity closes the player, and in the editor
	/// ignores the call.
	/// </summary>
	public static void Quit () { Host.quitRequested = true; }
}
}
