/*
 * Receives the messages LevelSelectGUI sends upward, shows the chosen number through a
 * LevelNumberMain child, and passes confirmed or cancelled choices to LevelDATA. The retina or
 * normal number prefab is instantiated and parented here in Start.
 */
using UnityEngine;

public class LevelSelectMain : MonoBehaviour {

	
	private LevelNumberMain levelNumber;

	private LevelSelectGUI levelSelectGUI;

	private bool interaction;
	
	
	// Use this for initialization
	void Start () {
		if (levelNumber == null) {
			GameObject go;
			if (SingletonMB<ScreenHelper>.Instance.isRetina) {
				go = Instantiate(Resources.Load("LevelNumber2x", typeof(GameObject))) as GameObject;
			} else {
				go = Instantiate(Resources.Load("LevelNumber", typeof(GameObject))) as GameObject;
			}
			levelNumber = go.GetComponent<LevelNumberMain>();
			
			go.transform.parent = this.gameObject.transform;			
		}
		
		
		levelSelectGUI = this.gameObject.GetComponentInChildren<LevelSelectGUI>();
		
		interaction = false;
		
	}

	void LevelSelectedHandler(int selectedLevel) 
	{
		SingletonMB<PerfectRunTracker>.Instance.ResetTracking();
		// interaction makes the quick front-plane Show happen once per selection. It is cleared
		// when a level is loaded or level 0 is reloaded.
		if (!interaction) {
			FrontPlaneMain.Instance().Show(0.05f, 0);
			interaction = true;
		}
		levelNumber.Show(selectedLevel);
	}
	
	void LoadSelectedLevelHandler (int selectedLevel) {
		
		levelNumber.Hide();
		interaction = false;
		// selectedLevel here is the offset from the current level that LevelSelectGUI sends, not
		// an absolute level.
		LevelDATA.LevelUp(selectedLevel);
	}
	
	void LoadZeroLevelHandler() 
	{
		Debug.Log("LevelDATA.currentLevel");
		if (LevelDATA.currentLevel != 0) {
			levelNumber.Hide();
			interaction = false;
			LevelDATA.LoadZeroWithoutSaving();
		} else {
			// Cancelling while already at level 0 quits the application.
			Application.Quit();
		}
	}
	
	public bool hasUserInteraction() {
		// This returns true only while an arrow is held. The post-release wait counts as no
		// interaction.
		if (levelSelectGUI.touchState == LevelSelectGUI.TouchState.NoTouch || levelSelectGUI.touchState == LevelSelectGUI.TouchState.WaitingForMoreTouch) {
			return false;
		}
		return true;
	}
	
	public void Hide() {
		levelSelectGUI.Hide();
	}
	
}
