public static class MathExtensions {

	/// <summary>
	/// Maps value linearly from fromMin..fromMax onto toMin..toMax, without clamping.
	/// </summary>
	public static float MapRange (this float value, float fromMin, float fromMax, float toMin, float toMax) {
		return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
	}
}
