// Stand-in for Unity 4's math types: Vector2, Vector3, Quaternion, Matrix4x4, Color, Rect, Bounds, Ray,
// Mathf and Random, with Unity's formulas (degrees, Z-X-Y Euler order, approximate ==, clamped Lerp).
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;

	public Vector2 (float x, float y) { this.x = x; this.y = y; }

	public static Vector2 zero { get { return new Vector2(0f, 0f); } }
	public static Vector2 one { get { return new Vector2(1f, 1f); } }
	public static Vector2 right { get { return new Vector2(1f, 0f); } }

	public float sqrMagnitude { get { return x * x + y * y; } }
	public float magnitude { get { return Mathf.Sqrt(x * x + y * y); } }
	public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

	public static float Dot (Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
	public static float Distance (Vector2 a, Vector2 b) { return (a - b).magnitude; }
	public static float Angle (Vector2 from, Vector2 to) {
		return Mathf.Acos(Mathf.Clamp(Dot(from.normalized, to.normalized), -1f, 1f)) * Mathf.Rad2Deg;
	}

	public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	public static Vector2 operator * (Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	public static Vector2 operator / (Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
	public static bool operator == (Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
	public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
	public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
	public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0f); }

	public override bool Equals (object o) { return o is Vector2 v && x.Equals(v.x) && y.Equals(v.y); }
	public override int GetHashCode () { return HashCode.Combine(x, y); }
	public override string ToString () { return string.Format("({0:F1}, {1:F1})", x, y); }
}

public struct Vector3 {
	public float x, y, z;

	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
	public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
	public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
	public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
	public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

	public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
	public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

	public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	public static Vector3 Cross (Vector3 a, Vector3 b) {
		return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}
	public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
	public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	public static Vector3 Reflect (Vector3 inDirection, Vector3 inNormal) { return -2f * Dot(inNormal, inDirection) * inNormal + inDirection; }

	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator - (Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator * (float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	public static bool operator == (Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
	public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }

	public override bool Equals (object o) { return o is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z); }
	public override int GetHashCode () { return HashCode.Combine(x, y, z); }
	public override string ToString () { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

public struct Quaternion {
	public float x, y, z, w;

	public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

	public static Quaternion AngleAxis (float angle, Vector3 axis) {
		Vector3 n = axis.normalized;
		double h = angle * Math.PI / 360.0;
		float s = (float)Math.Sin(h);
		return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
	}

	// Unity rotates about z first, then x, then y.
	public static Quaternion Euler (float x, float y, float z) {
		return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
	}
	public static Quaternion Euler (Vector3 e) { return Euler(e.x, e.y, e.z); }

	public static Quaternion Inverse (Quaternion q) {
		float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
		return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
	}

	public Vector3 eulerAngles {
		get {
			double qx = x, qy = y, qz = z, qw = w;
			double m12 = 2 * (qy * qz - qw * qx);
			double ex, ey, ez;
			if (Math.Abs(m12) < 0.999999) {
				ex = Math.Asin(-m12);
				ey = Math.Atan2(2 * (qx * qz + qw * qy), 1 - 2 * (qx * qx + qy * qy));
				ez = Math.Atan2(2 * (qx * qy + qw * qz), 1 - 2 * (qx * qx + qz * qz));
			} else {
				ex = m12 < 0 ? Math.PI / 2 : -Math.PI / 2;
				ey = Math.Atan2(-2 * (qx * qz - qw * qy), 1 - 2 * (qy * qy + qz * qz));
				ez = 0;
			}
			return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
		}
	}

	static float Wrap (double radians) {
		float a = (float)(radians * 180.0 / Math.PI % 360.0);
		if (a < 0f) a += 360f;
		return a >= 360f ? 0f : a + 0f;
	}

	public static Quaternion operator * (Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	public static Vector3 operator * (Quaternion q, Vector3 v) {
		// v + 2w(u x v) + 2u x (u x v), u = (x, y, z)
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = 2f * Vector3.Cross(u, v);
		return v + q.w * t + Vector3.Cross(u, t);
	}
}

public struct Matrix4x4 {
	public float m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33;

	// Column-major, as Unity: index = row + column * 4.
	public float this[int i] {
		get {
			switch (i) {
				case 0: return m00; case 1: return m10; case 2: return m20; case 3: return m30;
				case 4: return m01; case 5: return m11; case 6: return m21; case 7: return m31;
				case 8: return m02; case 9: return m12; case 10: return m22; case 11: return m32;
				case 12: return m03; case 13: return m13; case 14: return m23; case 15: return m33;
				default: throw new IndexOutOfRangeException("Invalid matrix index!");
			}
		}
		set {
			switch (i) {
				case 0: m00 = value; break; case 1: m10 = value; break; case 2: m20 = value; break; case 3: m30 = value; break;
				case 4: m01 = value; break; case 5: m11 = value; break; case 6: m21 = value; break; case 7: m31 = value; break;
				case 8: m02 = value; break; case 9: m12 = value; break; case 10: m22 = value; break; case 11: m32 = value; break;
				case 12: m03 = value; break; case 13: m13 = value; break; case 14: m23 = value; break; case 15: m33 = value; break;
				default: throw new IndexOutOfRangeException("Invalid matrix index!");
			}
		}
	}

	public static Matrix4x4 identity { get { Matrix4x4 m = new Matrix4x4(); m.m00 = m.m11 = m.m22 = m.m33 = 1f; return m; } }

	public static Matrix4x4 Ortho (float left, float right, float bottom, float top, float zNear, float zFar) {
		Matrix4x4 m = identity;
		m.m00 = 2f / (right - left);
		m.m11 = 2f / (top - bottom);
		m.m22 = -2f / (zFar - zNear);
		m.m03 = -(right + left) / (right - left);
		m.m13 = -(top + bottom) / (top - bottom);
		m.m23 = -(zFar + zNear) / (zFar - zNear);
		return m;
	}
}

public struct Color {
	public float r, g, b, a;

	public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }

	public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
	public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
	public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
	public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

	public static Color Lerp (Color a, Color b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }

	public static Color operator + (Color a, Color b) { return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }
	public static Color operator - (Color a, Color b) { return new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a); }
	public static Color operator * (Color c, float d) { return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }
	public static bool operator == (Color x, Color y) {
		float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
		return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
	}
	public static bool operator != (Color x, Color y) { return !(x == y); }

	public override bool Equals (object o) { return o is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a); }
	public override int GetHashCode () { return HashCode.Combine(r, g, b, a); }
	public override string ToString () { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
}

public struct Rect {
	public float x, y, width, height;

	public Rect (float left, float top, float width, float height) { x = left; y = top; this.width = width; this.height = height; }

	public bool Contains (Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
}

public struct Bounds {
	public Vector3 center, extents;

	public Bounds (Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

	public Vector3 size { get { return extents * 2f; } }
	public Vector3 min { get { return center - extents; } }
	public Vector3 max { get { return center + extents; } }

	public void SetMinMax (Vector3 min, Vector3 max) { extents = (max - min) * 0.5f; center = min + extents; }
	public void Encapsulate (Vector3 p) {
		Vector3 lo = min, hi = max;
		SetMinMax(new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z)),
			new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z)));
	}
}

public struct Ray {
	public Vector3 origin { get; }
	public Vector3 direction { get; }

	public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

public static class Mathf {
	public const float PI = 3.14159274f;
	public const float Deg2Rad = PI / 180f;
	public const float Rad2Deg = 180f / PI;
	public static readonly float Epsilon = float.Epsilon;
	public const float Infinity = float.PositiveInfinity;

	public static float Abs (float f) { return Math.Abs(f); }
	public static float Sqrt (float f) { return (float)Math.Sqrt(f); }
	public static float Pow (float f, float p) { return (float)Math.Pow(f, p); }
	public static float Sin (float f) { return (float)Math.Sin(f); }
	public static float Cos (float f) { return (float)Math.Cos(f); }
	public static float Acos (float f) { return (float)Math.Acos(f); }
	public static float Atan2 (float y, float x) { return (float)Math.Atan2(y, x); }
	public static float Min (float a, float b) { return a < b ? a : b; }
	public static int Min (int a, int b) { return a < b ? a : b; }
	public static float Max (float a, float b) { return a > b ? a : b; }
	public static int Max (int a, int b) { return a > b ? a : b; }
	public static float Clamp (float v, float min, float max) { return v < min ? min : v > max ? max : v; }
	public static float Clamp01 (float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }
	public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	public static float Round (float f) { return (float)Math.Round(f); }
	public static int RoundToInt (float f) { return (int)Math.Round(f); }
	public static int FloorToInt (float f) { return (int)Math.Floor(f); }
}

public static class Random {
	static System.Random rng = new System.Random();

	internal static void Seed (int s) { rng = new System.Random(s); }

	// 0..1, both ends included.
	public static float value { get { return (float)(rng.Next() / (double)(int.MaxValue - 1)); } }
	public static float Range (float min, float max) { return min + (max - min) * value; }
	/// <summary>
	/// System.Random throws when min is above max, but Unity's int Range does not throw.
	/// </summary>
	public static int Range (int min, int max) { return rng.Next(min, max); }
}

}
