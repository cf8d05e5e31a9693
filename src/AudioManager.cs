using UnityEngine;

/// <summary>
/// Plays the game's sounds: each event's clip comes from the scene's SoundLIB.
/// </summary>
public class AudioManager : SingletonMB<AudioManager> {

	private SoundLIB soundLIB;

	public void PlayHitSound (Vector3 position, float volume) {
		Play(SoundLIB.SoundEventType.Hit, position, volume);
	}

	public void PlayLevelClearSound (float volume) {
		Play(SoundLIB.SoundEventType.LevelComplete, transform.position, volume);
	}

	public void PlayLevelChangeButtonSound () {
		Play(SoundLIB.SoundEventType.LevelChangeButton, transform.position, 1f);
	}

	public void PlayProjectileDieSound (Vector3 position, float volume) {
		Play(SoundLIB.SoundEventType.ProjectileDie, position, volume);
	}

	public void PlayDetonatorBurstSound (Vector3 position, float volume) {
		Play(SoundLIB.SoundEventType.DetonatorBurst, position, volume);
	}

	public void PlayPortalCreatedSound (Vector3 position, float volume) {
		Play(SoundLIB.SoundEventType.PortalCreated, position, volume);
	}

	public void PlayPortalDeletedSound (Vector3 position, float volume) {
		Play(SoundLIB.SoundEventType.PortalDeleted, position, volume);
	}

	/// <summary>
	/// Loops clip on the object's AudioSource (added if it has none) until stopSound.
	/// </summary>
	public AudioSource PlayLoop (AudioClip clip, Transform target, float volume) {
		AudioSource source = target.GetComponent<AudioSource>();
		if (source == null) {
			source = target.gameObject.AddComponent<AudioSource>();
		}
		source.clip = clip;
		source.loop = true;
		source.volume = volume;
		source.Play();
		return source;
	}

	public void stopSound (AudioSource source) {
		source.Stop();
	}

	/// <summary>
	/// Plays the event's clip once from a new object at position, which goes when the clip ends.
	/// SoundLIB gives no clip for an unassigned fixed clip; then nothing plays.
	/// </summary>
	private void Play (SoundLIB.SoundEventType type, Vector3 position, float volume) {
		if (soundLIB == null) {
			soundLIB = (SoundLIB)FindObjectOfType(typeof(SoundLIB));
		}
		AudioClip clip = soundLIB.GetSound(type);
		if (clip == null) {
			return;
		}
		GameObject go = new GameObject("OneShotAudio");
		go.transform.position = position;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.Play();
		Destroy(go, clip.length);
	}
}
