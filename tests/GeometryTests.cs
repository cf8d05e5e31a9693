using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Job 17: geometry (GestureShapeRecognizer, Triangulator, Curves, Vector3Extensions, LeftRightTest).
public class GeometryTests
{
	/// <summary>
	/// Every point goes in, in order, before GetShape; 200 is more than either helper's 28 or 17
	/// points.
	/// </summary>
	static GestureShapeRecognizer.GestureShape Shape (IEnumerable<Vector2> points)
	{
		GestureShapeRecognizer r = new GestureShapeRecognizer(200);
		foreach (Vector2 p in points)
			r.SetPoint(p);
		return r.GetShape();
	}

	// A circle of radius 200, points every 13 degrees, ending 10 degrees short of its start.
	public static List<Vector2> Circle (float cx, float cy)
	{
		List<Vector2> points = new List<Vector2>();
		// a runs 0 to 338 in 27 steps; with the 350-degree point that makes 28, and the 10-degree
		// gap leaves the ends about 35 apart (2·200·sin 5°).
		for (int a = 0; a <= 338; a += 13)
			points.Add(new Vector2(cx + 200 * Mathf.Cos(a * Mathf.Deg2Rad), cy + 200 * Mathf.Sin(a * Mathf.Deg2Rad)));
		points.Add(new Vector2(cx + 200 * Mathf.Cos(350 * Mathf.Deg2Rad), cy + 200 * Mathf.Sin(350 * Mathf.Deg2Rad)));
		return points;
	}

	// A square of side 200 walked in steps of 50, ending 5 short of its start.
	public static List<Vector2> Square (float x, float y)
	{
		List<Vector2> points = new List<Vector2>();
		for (int i = 0; i < 4; i++)
			points.Add(new Vector2(x + 50 * i, y));
		for (int i = 0; i < 4; i++)
			points.Add(new Vector2(x + 200, y + 50 * i));
		for (int i = 0; i < 4; i++)
			points.Add(new Vector2(x + 200 - 50 * i, y + 200));
		for (int i = 0; i < 4; i++)
			points.Add(new Vector2(x, y + 200 - 50 * i));
		// The last step is 45 long, from (x, y+50), so the stroke closes with a 5-unit gap.
		points.Add(new Vector2(x, y + 5));
		return points;
	}

	static void Near (Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-4f, actual.ToString());
	}

	[Fact]
	public void GeometryJob ()
	{
		Assert.Equal(GestureShapeRecognizer.GestureShape.PORTAL, Shape(Circle(400, 400)));
		Assert.Equal(GestureShapeRecognizer.GestureShape.REFLECTOR, Shape(Square(100, 100)));
		// More kept points than the recognizer was made for.
		GestureShapeRecognizer line = new GestureShapeRecognizer(2);
		for (int x = 0; x <= 100; x += 50)
			line.SetPoint(new Vector2(x, 0));
		// Points at x 0, 50 and 100: all three come back.
		Assert.Equal(3, line.Get2DPolygon().Length);
		Assert.Equal(6, new Triangulator(new[] { Vector2.zero, new Vector2(200, 0), new Vector2(200, 200), new Vector2(0, 200) }).Triangulate().Length);
		// The third argument is the control point: 0.25·(0,0) + 0.5·(1,1) + 0.25·(2,0) gives (1,
		// 0.5).
		Assert.Equal(new Vector3(1, 0.5f, 0), new QuadBez(Vector3.zero, new Vector3(2, 0, 0), new Vector3(1, 1, 0)).Interp(0.5f));
		Assert.Equal(new Vector3(2, 0, 0), new CRSpline(Vector3.zero, new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(3, 0, 0)).Interp(1f));
		// Velocities by hand: the quadratic's 2(1-t)(ctrl-st)+2t(en-ctrl); the cubic's Bernstein derivative;
		// Catmull-Rom's per section (t 0.75 of two sections: the second, u 0.5).
		Near(new Vector3(2, 1, 0), new QuadBez(new Vector3(1, 1, 0), new Vector3(3, 1, 0), new Vector3(2, 2, 0)).Velocity(0.25f));
		CubicBez cubic = new CubicBez(new Vector3(1, 1, 0), new Vector3(4, 1, 0), new Vector3(1, 4, 0), new Vector3(4, 4, 0));
		// Arguments run start, end, then the two controls: x = (1+3·1+3·4+4)/8 = 2.5 and y =
		// (1+3·4+3·4+1)/8 = 3.25.
		Near(new Vector3(2.5f, 3.25f, 0), cubic.Interp(0.5f));
		// 3·0.75²·(0,3) + 6·0.75·0.25·(3,0) + 3·0.25²·(0,-3) = (3.375, 4.5).
		Near(new Vector3(3.375f, 4.5f, 0), cubic.Velocity(0.25f));
		Near(new Vector3(1, 0, 0), new CRSpline(Vector3.one, new Vector3(2, 1, 0), new Vector3(3, 3, 0), new Vector3(4, 3, 0), new Vector3(5, 1, 0)).Velocity(0.75f));
		Assert.Equal(1, Vector3.forward.AngleDir(Vector3.right, Vector3.up));
		Host.Reset();
		LeftRightTest side = new GameObject("Side").AddComponent<LeftRightTest>();
		side.target = new GameObject("Target").transform;
		side.target.position = new Vector3(-5, 0, 1);
		Host.Step();
		Assert.Equal(-1f, side.dirNum);
	}

	[Fact]
	public void OpenCrossingAndShortStrokesHaveNoShape ()
	{
		List<Vector2> open = Square(100, 100);
		open.RemoveRange(13, 4);
		// RemoveRange(13, 4) drops the last side and the closing point, so the stroke ends at
		// (100, 300), 200 from its start.
		Assert.Equal(GestureShapeRecognizer.GestureShape.NONE, Shape(open));
		// A figure eight ends where it began, but its strokes cross.
		Vector2[] eight = { new Vector2(0, 0), new Vector2(100, 100), new Vector2(200, 0), new Vector2(200, 100), new Vector2(100, 0), new Vector2(0, 100), new Vector2(0, 30) };
		Assert.Equal(GestureShapeRecognizer.GestureShape.NONE, Shape(eight));
		// A 41-unit stroke that doubles back to end about 20 from its start.
		Assert.Equal(GestureShapeRecognizer.GestureShape.NONE, Shape(new[] { new Vector2(0, 0), new Vector2(41, 0), new Vector2(20, 2) }));
	}

	[Fact]
	public void OvalIsReflectorNotPortal ()
	{
		List<Vector2> oval = Circle(400, 400).ConvertAll(p => new Vector2(p.x, 400 + (p.y - 400) * 0.5f));
		Assert.Equal(GestureShapeRecognizer.GestureShape.REFLECTOR, Shape(oval));
	}

	[Fact]
	public void TriangulatorHandlesBothWindingsAndConcaveOutlines ()
	{
		Vector2[] l = { new Vector2(0, 0), new Vector2(200, 0), new Vector2(200, 100), new Vector2(100, 100), new Vector2(100, 200), new Vector2(0, 200) };
		int[] ccw = new Triangulator(l).Triangulate();
		System.Array.Reverse(l);
		int[] cw = new Triangulator(l).Triangulate();
		// The L's six corners make four triangles, 12 indices, in both windings.
		Assert.Equal(12, ccw.Length);
		Assert.Equal(12, cw.Length);
		// No triangle uses the reflex corner's outside: the summed area is the L's 30000.
		float area = 0;
		for (int i = 0; i < cw.Length; i += 3)
			area += Mathf.Abs((l[cw[i + 1]].x - l[cw[i]].x) * (l[cw[i + 2]].y - l[cw[i]].y) - (l[cw[i + 2]].x - l[cw[i]].x) * (l[cw[i + 1]].y - l[cw[i]].y)) * 0.5f;
		Assert.Equal(30000f, area, 1);
		Assert.Empty(new Triangulator(new[] { Vector2.zero, Vector2.one }).Triangulate());
	}
}
