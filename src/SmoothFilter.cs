/// <summary>
/// Exponential smoothing of a float: each new value moves the result by factor of the way towards it.
/// </summary>
public class SmoothFilter {

	private float value;
	private float factor;

	public SmoothFilter (float start, float factor) {
		value = start;
		this.factor = factor;
	}

	/// <summary>
	/// Takes factor as the new smoothing factor (0 keeps the old result, 1 takes the input as is).
	/// </summary>
	public float FilterFloat (float input, float factor) {
		this.factor = factor;
		value += (input - value) * this.factor;
		return value;
	}
}
