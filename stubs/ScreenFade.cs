// Stand-in for the ScreenFade script: a plain full-screen colour fade. Fade makes a fader object
// whose colour goes from startAlpha to endAlpha over duration, after delay; destroyWhenDone removes
// it at the end. Nothing is drawn.
using UnityEngine;

public class ScreenFade : MonoBehaviour {

	public Color color;
	float startAlpha, endAlpha, duration, delay, elapsed;
	bool destroyWhenDone;

	public static void Fade (Color color, float startAlpha, float endAlpha, float duration, float delay, bool destroyWhenDone) {
		ScreenFade fade = new GameObject("ScreenFade").AddComponent<ScreenFade>();
		fade.color = new Color(color.r, color.g, color.b, startAlpha);
		fade.startAlpha = startAlpha;
		fade.endAlpha = endAlpha;
		fade.duration = duration;
		fade.delay = delay;
		fade.destroyWhenDone = destroyWhenDone;
	}

	void Update () {
		elapsed += Time.deltaTime;
		color.a = Mathf.Lerp(startAlpha, endAlpha, (elapsed - delay) / duration);
		if (destroyWhenDone && elapsed >= delay + duration)
			Destroy(gameObject);
	}
}
