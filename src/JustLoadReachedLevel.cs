/*
 * Waits delayTime seconds, half a second by default, then loads the reached level.
 */
using UnityEngine;

public class JustLoadReachedLevel : MonoBehaviour 
{
	public float delayTime = 0.5f;
	
	void Start () 
	{
		Invoke("LoadReached", delayTime);
	}
	void LoadReached()
	{
		LevelDATA.LoadReachedLevel();
	}
	
}
