/// <summary>
/// The name some scripts use for MathExtensions.MapRange.
/// </summary>
public static class MapData {

	public static float MapRange (float value, float fromMin, float fromMax, float toMin, float toMax) {
		return value.MapRange(fromMin, fromMax, toMin, toMax);
	}
}
