using UnityEngine;

/// <summary>
/// Screen metrics in world units. The camera is orthographic and looks straight down; one world
/// unit is one screen pixel, screen x is world x, screen y is world z, and the world's origin is
/// the screen's bottom-left. Everything is read from Screen when asked, so it follows screen
/// changes.
/// </summary>
public class ScreenHelper : SingletonMB<ScreenHelper> {

	/// <summary>
	/// Orthographic camera size: half the screen height.
	/// </summary>
	public float CAMERA_SIZE {
		get { return Screen.height * 0.5f; }
	}

	/// <summary>
	/// Width over height.
	/// </summary>
	public float screenRatio {
		get { return (float)Screen.width / Screen.height; }
	}

	public Vector2 screenSize {
		get { return new Vector2(Screen.width, Screen.height); }
	}

	/// <summary>
	/// Half the visible area in world units (x along world x, y along world z).
	/// </summary>
	public Vector2 screenSizeCam {
		get { return new Vector2(CAMERA_SIZE * screenRatio, CAMERA_SIZE); }
	}

	public float screenDiagonalSquared {
		get { return screenSize.sqrMagnitude; }
	}

	public float dpi {
		get { return Screen.dpi; }
	}

	/// <summary>
	/// A high-density screen (the same threshold ScreensizeAndQualityManager uses).
	/// </summary>
	public bool isRetina {
		get { return Screen.dpi > 250; }
	}

	/// <summary>
	/// A 4:3 screen.
	/// </summary>
	public bool isIpad {
		get { return screenRatio < 1.4f; }
	}

	/// <summary>
	/// World units per screen pixel.
	/// </summary>
	public float gameSpaceUnit {
		get { return CAMERA_SIZE * 2 / Screen.height; }
	}

	/// <summary>
	/// Screen pixels per world unit.
	/// </summary>
	public float pixelPerMeter {
		get { return Screen.height / (CAMERA_SIZE * 2); }
	}

	public bool IsOnScreen (Vector3 position) {
		return position.x >= 0 && position.x <= Screen.width && position.z >= 0 && position.z <= Screen.height;
	}

	/// <summary>
	/// The world position under a screen point, on the ground plane.
	/// </summary>
	public Vector3 ScreenPosToCamPos (float x, float y) {
		return new Vector3(x, 0, y);
	}
}
