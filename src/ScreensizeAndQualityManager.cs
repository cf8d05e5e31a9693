/*
 * Turns off antialiasing on dense or unknown-DPI screens, otherwise uses 2x.
 */
using UnityEngine;

public class ScreensizeAndQualityManager : MonoBehaviour {	
	
	void Start() {
		float dpi = Screen.dpi;
		if(dpi > 250 || dpi == 0) {
			QualitySettings.antiAliasing = 0;
		} else {
			QualitySettings.antiAliasing = 2;
		}
	}
}
