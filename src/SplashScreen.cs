/*
 * Starts the PerfectRunTracker, then after 3.1 seconds loads the reached level.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour 
{
	private UIButton logo;

	void Start () 
	{
		PerfectRunTracker.Instance.Init();
		Invoke("LoadFirstLevel", 3.1f);
	}

	void LoadFirstLevel()
	{
		LevelDATA.LoadReachedLevel();
	}
	
}
