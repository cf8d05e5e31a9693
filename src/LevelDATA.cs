using UnityEngine;

/// <summary>
/// Which level is played and which may be. Scene 0 is the splash, level n is scene n + 1, level 0
/// is the start screen.
/// </summary>
public static class LevelDATA {

	public static int currentLevel = 0;

	/// <summary>
	/// Scenes added after the last level (menus, debug panels); they are not levels.
	/// </summary>
	public static int extraScenes = 0;

	private static int lastLevel {
		get { return Application.levelCount - 2 - extraScenes; }
	}

	/// <summary>
	/// Moves currentLevel on by one, back to 0 after the last level, and gives its scene.
	/// </summary>
	public static int nextLevel {
		get {
			currentLevel++;
			if (currentLevel > lastLevel) {
				currentLevel = 0;
			}
			return currentLevel + 1;
		}
	}

	/// <summary>
	/// Loads the level saved in PlayerPrefs "level" (0 on a first launch), at most the last level.
	/// </summary>
	public static void LoadReachedLevel () {
		currentLevel = Mathf.Min(PlayerPrefs.GetInt("level", 0), lastLevel);
		Application.LoadLevel(currentLevel + 1);
	}

	/// <summary>
	/// True when currentLevel + offset is a level from 1 up to the reached one.
	/// </summary>
	public static bool isLevelPossible (int offset) {
		int level = currentLevel + offset;
		return level >= 1 && level <= PlayerPrefs.GetInt("level", 0) && level <= lastLevel;
	}

	/// <summary>
	/// Shows the old and new level number and loads the level offset levels on.
	/// </summary>
	public static void LevelUp (int offset) {
		int fromLevel = currentLevel;
		currentLevel += offset;
		ShowNextLevelNumberMain overlay = ShowNextLevelNumberMain.Instance();
		// The overlay is made this frame and the load comes before its Start, which would keep it.
		Object.DontDestroyOnLoad(overlay.gameObject);
		overlay.Show(fromLevel, currentLevel);
		Application.LoadLevel(currentLevel + 1);
	}

	/// <summary>
	/// Back to the start screen; the saved progress stays as it is.
	/// </summary>
	public static void LoadZeroWithoutSaving () {
		currentLevel = 0;
		Application.LoadLevel(1);
	}
}
