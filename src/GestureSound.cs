/*
 * Starts a looping wind sound on this object through the audio manager and logs a value derived
 * from each frame's movement. StopSound passes the same source back for stopping.
 */
using UnityEngine;

public class GestureSound : MonoBehaviour {
	
	
	public AudioClip windSound;
	public float WIND_VOLUME = 0.5f;
	AudioSource audioSource;
	private Vector3 lastPos;
	
	void Awake(){
		audioSource = SingletonMB<AudioManager>.Instance.PlayLoop(windSound ,transform, WIND_VOLUME);
		lastPos = transform.position;
		}
		
	void Update(){
		float dist = (lastPos - transform.position).sqrMagnitude;
		// Squared distance moved since the last frame, capped at 1000 before mapping.
		dist = Mathf.Clamp(dist, 0, 1000);
		dist = MapData.MapRange(dist, 0, 1000, 0.2f, 0.4f);
		Debug.Log(dist);
		lastPos = transform.position;
	}
	
	public void StopSound(){
		SingletonMB<AudioManager>.Instance.stopSound(audioSource);
	}
}
