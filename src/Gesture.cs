using UnityEngine;

/// <summary>
/// A stroke as the finger's move in each fixed step, in screen x/y, from its start point. A shape
/// recognizer is fed the same points and gives the stroke's shape, centre, outline and radius.
/// </summary>
public class Gesture
{
	// The recognizer keeps a point only 40 pixels from the last one it kept, so this holds a
	// stroke of some 40000 pixels before its array grows.
	const int MAX_SHAPE_POINTS = 1000;

	public Vector3 startPoint;
	public Vector2[] gVectors = new Vector2[0];
	public int vecCount;

	private Vector2 lastPoint;
	private GestureShapeRecognizer shapeRecognizer = new GestureShapeRecognizer(MAX_SHAPE_POINTS);

	public Gesture (Vector3 _startPoint)
	{
		startPoint = _startPoint;
		lastPoint = _startPoint;
		shapeRecognizer.SetPoint(lastPoint);
	}

	public void AddPoint (Vector2 _point)
	{
		System.Array.Resize(ref gVectors, vecCount + 1);
		gVectors[vecCount] = _point - lastPoint;
		vecCount++;
		lastPoint = _point;
		shapeRecognizer.SetPoint(_point);
	}

	/// <summary>
	/// Signed, the sum of the vectors: where one run of the stroke ends up. Absolute, the sum of
	/// their absolute values: how far it travels along each axis.
	/// </summary>
	public Vector2 GetGestureSize (bool _absolute)
	{
		Vector2 size = Vector2.zero;
		for (int i = 0; i < vecCount; i++)
		{
			if (_absolute)
			{
				size.x += Mathf.Abs(gVectors[i].x);
				size.y += Mathf.Abs(gVectors[i].y);
			}
			else
			{
				size += gVectors[i];
			}
		}
		return size;
	}

	public GestureShapeRecognizer.GestureShape GetShape ()
	{
		return shapeRecognizer.GetShape();
	}

	public Vector2 GetCenter ()
	{
		return shapeRecognizer.GetCenter();
	}

	public Vector2[] Get2DPolygon ()
	{
		return shapeRecognizer.Get2DPolygon();
	}

	public float portalRadius
	{
		get { return shapeRecognizer.GetRadius(); }
	}
}
