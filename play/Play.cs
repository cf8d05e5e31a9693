// Plays the player's part on the engine stand-in: the start program feeds it the lines of standard
// input; tests call Start, Command and State.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Play {

	// A fresh host with the screen and prefs file set, the scenes registered and the splash loaded.
	public static void Start (int width = 1024, int height = 768, string prefsFile = null) {
		Host.Reset();
		Host.SetScreen(width, height, 132);
		Host.prefsFile = prefsFile;
		Scenes.Register();
		Host.LoadScene(0);
	}

	// One command: frames N | down X Y | move X Y | up | stroke X1 Y1 X2 Y2 ... | key NAME |
	// touches N | load SCENE | state | show NAME. down, move, up, key and touches each run one frame.
	public static void Command (string line) {
		string[] a = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#"))
			return;
		Host.log("> " + line.Trim());
		float[] n = a.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0f).ToArray();
		switch (a[0]) {
			case "frames": Host.Run((int)n[0]); break;
			case "down":
			case "move": Finger(n[0], n[1], true); break;
			case "up": Finger(Input.mousePosition.x, Input.mousePosition.y, false); break;
			case "stroke":
				for (int i = 0; i + 1 < n.Length; i += 2)
					Finger(n[i], n[i + 1], true);
				Finger(n[n.Length - 2], n[n.Length - 1], false);
				break;
			case "key":
				Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
				Host.Step();
				break;
			case "touches":
				Host.SetTouchCount((int)n[0]);
				Host.Step();
				break;
			case "load":
				// A level scene loads as if play had reached it.
				int scene = int.TryParse(a[1], out int index) ? index : Scenes.names.IndexOf(a[1]);
				if (scene < 0 || scene >= Scenes.names.Count) {
					Host.log("no scene " + a[1]);
					break;
				}
				if (scene >= 1 && scene <= Scenes.levels.Length + 1)
					LevelDATA.currentLevel = scene - 1;
				Host.LoadScene(scene);
				break;
			case "state": Host.log(State()); break;
			case "show": Host.log(Show(string.Join(" ", a.Skip(1)))); break;
			default: Host.log("unknown command: " + a[0]); break;
		}
	}

	static void Finger (float x, float y, bool down) {
		Host.SetMouse(x, y, down);
		Host.Step();
	}

	// The scene, the level, the saved progress and what the game's own objects say.
	public static string State () {
		List<string> s = new List<string>();
		s.Add("scene " + Application.loadedLevel + " " + Application.loadedLevelName + ", level " + LevelDATA.currentLevel + ", frame " + Host.frameCount);
		s.Add("prefs " + string.Join(" ", new[] { "level", "levelLastPlayed", "gestureListsCount" }.Where(PlayerPrefs.HasKey).Select(k => k + "=" + PlayerPrefs.GetInt(k))));
		CollectibleMain[] collectibles = Find<CollectibleMain>();
		s.Add("collectibles " + collectibles.Count(c => c.isCollected()) + "/" + collectibles.Length);
		if (Find<LevelManager>().Length > 0)
			s.Add("detonators " + LevelManager.detonatorsHit + "/" + LevelManager.detonatorsCount + (LevelManager.IsCompleted() ? ", level completed" : ""));
		s.Add("portals " + Find<PortalMain>().Length + ", reflectors " + Find<Reflector>().Length);
		foreach (DropMain drop in Find<DropMain>())
			s.Add("drop " + drop.dropState + " at " + (int)drop.transform.position.x + " " + (int)drop.transform.position.z);
		if (GUI.labels.Count > 0)
			s.Add("gui " + string.Join(" | ", GUI.labels));
		return string.Join("\n", s);
	}

	// Each active object of that name: where it is, its size, and what a player sees or hears of it.
	public static string Show (string name) {
		List<string> s = new List<string>();
		foreach (GameObject go in Find<GameObject>().Where(g => g.name == name)) {
			List<string> l = new List<string> { name + " at " + go.transform.position + " scale " + go.transform.lossyScale };
			if (go.renderer != null && go.renderer.sharedMaterial != null)
				l.Add("colour " + go.renderer.sharedMaterial.color);
			tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
			if (sprite != null)
				l.Add("sprite " + (sprite.CurrentSprite == null ? "none" : sprite.CurrentSprite.name) + string.Format(" scale ({0:F3}, {1:F3}, {2:F3}) ", sprite.scale.x, sprite.scale.y, sprite.scale.z) + sprite.color);
			GUIText text = go.GetComponent<GUIText>();
			if (text != null)
				l.Add("text \"" + text.text + "\"");
			tk2dTextMesh textMesh = go.GetComponent<tk2dTextMesh>();
			if (textMesh != null)
				l.Add("text mesh " + textMesh.color);
			LineRenderer line = go.GetComponent<LineRenderer>();
			if (line != null)
				l.Add("line" + string.Concat(line.positions.Select(p => " " + (int)p.x + " " + (int)p.z)));
			foreach (AudioSource audio in go.GetComponents<AudioSource>().Where(a => a.isPlaying && a.clip != null))
				l.Add("playing " + audio.clip.name);
			AudioLowPassFilter filter = go.GetComponent<AudioLowPassFilter>();
			if (filter != null)
				l.Add("cutoff " + filter.cutoffFrequency);
			if (go.renderer != null && !go.renderer.enabled)
				l.Add("hidden");
			s.Add(string.Join(", ", l));
		}
		s.Add(s.Count + " shown");
		return string.Join("\n", s);
	}

	static T[] Find<T> () where T : UnityEngine.Object {
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}
}
