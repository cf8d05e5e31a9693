/*
 * Drives a low-pass filter from the rigidbody's speed on each physics step. Squared speed is
 * mapped into a small gain, smoothed, and turned into a cutoff and a resonance value. Once the
 * level is completed, the value is halved each step instead of being read, which fades the filter
 * toward zero.
 */
using UnityEngine;

public class GestureAudioFilter : MonoBehaviour
{

    const float CUTOFF_MAX = 3000f;
    const float CUTOFF_MIN = 0f;
    const float RESONANCE_MAX = 7f;
    const float RESONANCE_MIN = 0f;

    public float cutoff;
    public float resonance;
    float c, r, v0, v1; // Filter internal variables
    float velocityScaler;
    SmoothFilter smoothFilterGain;

	public AudioLowPassFilter lpFilter;

    float velMagSq;

	void Start() {

        cutoff = 0f;
        resonance = 0f;
        c = 0f;
        r = 0f;
        v0 = 0f;
        v1 = 0f;
        velocityScaler = 0f;
        smoothFilterGain = new SmoothFilter(0f, 0.5f);
        velMagSq = 0f;

        lpFilter = transform.GetComponent<AudioLowPassFilter>();
	}

	void FixedUpdate () {
        if (LevelManager.IsCompleted()) {
            velMagSq *= 0.5f;
        }
        else {
            velMagSq = gameObject.rigidbody.velocity.sqrMagnitude;
        }

        // Zero, and the halving value after completion, are left unmapped so a still object gives
        // 0, not the 0.1 floor.
        if (velMagSq != 0f && !LevelManager.IsCompleted()) {
            // Squared speed is capped at 250000 (speed 500) and mapped linearly onto 0.1 to 0.31.
            // For example, 125000 gives about 0.205.
            velMagSq = MapData.MapRange(Mathf.Clamp(velMagSq, 0, 250000), 0, 250000, 0.1f, 0.31f);
        }
        velocityScaler = smoothFilterGain.FilterFloat(velMagSq, 0.1f);

        cutoff = CUTOFF_MAX * velocityScaler;
        // At a gain of 0.31, the cutoff is 930 and the resonance is 4.34, before the clamps below.
        resonance = 14f * velocityScaler;

        cutoff = Mathf.Clamp(cutoff, CUTOFF_MIN, CUTOFF_MAX);
        resonance = Mathf.Clamp(resonance, RESONANCE_MIN, RESONANCE_MAX);

		lpFilter.cutoffFrequency = cutoff;
        lpFilter.lowpassResonaceQ = resonance;
	
	}
	
}
