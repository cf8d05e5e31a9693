// Stand-in for the Interpolate easing library: the ease types the game uses, as functions of
// (start, distance, elapsedTime, duration). Linear is the default of an unset EaseType field.
using UnityEngine;

public static class Interpolate {

	public enum EaseType {
		Linear,
		EaseInOutExpo
	}

	public delegate float Function (float start, float distance, float elapsedTime, float duration);

	public static Function Ease (EaseType type) {
		if (type == EaseType.EaseInOutExpo)
			return EaseInOutExpo;
		return Linear;
	}

	static float Linear (float start, float distance, float elapsedTime, float duration) {
		if (elapsedTime > duration)
			elapsedTime = duration;
		return distance * (elapsedTime / duration) + start;
	}

	static float EaseInOutExpo (float start, float distance, float elapsedTime, float duration) {
		if (elapsedTime > duration)
			elapsedTime = duration;
		elapsedTime /= duration / 2;
		if (elapsedTime < 1)
			return distance / 2 * Mathf.Pow(2, 10 * (elapsedTime - 1)) + start;
		elapsedTime--;
		return distance / 2 * (-Mathf.Pow(2, -10 * elapsedTime) + 2) + start;
	}
}
