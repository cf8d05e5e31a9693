/*
 * Plays the object's AudioSource after playAfter seconds while surviving scene loads. It then
 * destroys the object once the clip's length has passed, and does nothing if there is no
 * AudioSource.
 */
using UnityEngine;

public class FindPlayAndDestroyAudioClip : MonoBehaviour {

	public float playAfter;
	private AudioSource myAudioSource;

	void Start(){
		myAudioSource = gameObject.GetComponent<AudioSource>();
		if(myAudioSource == null)
			return;

		DontDestroyOnLoad(gameObject);
		Invoke("PlayTheClip",playAfter);
	}

    private void PlayTheClip()
    {
		Debug.Log("PlayTheClip");
        myAudioSource.Play();
        Invoke("DestroyMe", myAudioSource.clip.length);
    }

    private void DestroyMe()
    {
		Debug.Log("DestroyMe");
        Destroy(gameObject);
    }

}
