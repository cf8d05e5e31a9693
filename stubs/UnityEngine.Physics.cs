// Stand-in for the Unity engine's physics: Rigidbody (velocity and forces integrated each fixed
// step), SphereCollider and MeshCollider, OnTriggerEnter to both sides when a pair (one side a
// trigger, one side with a rigidbody) starts to overlap, and Physics.Raycast/RaycastAll.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

public class Rigidbody : Component {
	public Vector3 velocity, angularVelocity;
	public float mass = 1f;
	public bool useGravity = true, isKinematic;
	[NonSerialized] Vector3 force;

	public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force) {
		if (mode == ForceMode.Force) this.force += force / mass;
		else if (mode == ForceMode.Acceleration) this.force += force;
		else if (mode == ForceMode.Impulse) velocity += force / mass;
		else velocity += force;
	}

	/// <summary>
	/// Only gravity and the accumulated force move the body. angularVelocity is never applied and
	/// no drag is used, unlike Unity's Rigidbody.
	/// </summary>
	internal void Integrate (float dt) {
		if (!isKinematic) {
			velocity += (force + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			transform.position += velocity * dt;
		}
		force = Vector3.zero;
	}
}

public class Collider : Component {
	public bool enabled = true, isTrigger;
	public Rigidbody attachedRigidbody {
		get {
			for (Transform t = transform; t != null; t = t.parent)
				if (t.rigidbody != null) return t.rigidbody;
			return null;
		}
	}
}

public class SphereCollider : Collider {
	public Vector3 center;
	public float radius = 0.5f;

	internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }
	internal float worldRadius {
		get {
			Vector3 s = transform.lossyScale;
			return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
		}
	}
}

public class MeshCollider : Collider {
	public Mesh sharedMesh;

	internal List<Vector3[]> Triangles () {
		List<Vector3[]> list = new List<Vector3[]>();
		if (sharedMesh == null) return list;
		Vector3[] v = sharedMesh.vertices;
		int[] t = sharedMesh.triangles;
		for (int i = 0; i + 2 < t.Length; i += 3)
			list.Add(new Vector3[] { transform.TransformPoint(v[t[i]]), transform.TransformPoint(v[t[i + 1]]), transform.TransformPoint(v[t[i + 2]]) });
		return list;
	}
}

public struct RaycastHit {
	public Collider collider;
	public Vector3 point, normal;
	public float distance;
	public Transform transform { get { return collider == null ? null : collider.transform; } }
}

public static class Physics {
	public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
	static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

	internal static void Reset () {
		touching.Clear();
		gravity = new Vector3(0f, -9.81f, 0f);
	}

	static List<T> Live<T> () where T : Component {
		List<T> list = new List<T>();
		foreach (GameObject go in Host.objects)
			if (go.activeInHierarchy)
				foreach (Component c in go.components) {
					Collider collider = c as Collider;
					if (c is T && (collider == null || collider.enabled)) list.Add((T)c);
				}
		return list;
	}

	/// <summary>
	/// Overlaps only raise OnTriggerEnter. Solid colliders never push each other apart, and no
	/// OnTriggerStay, OnTriggerExit or collision messages are sent, unlike Unity.
	/// </summary>
	internal static void Simulate (float dt) {
		foreach (Rigidbody body in Live<Rigidbody>()) body.Integrate(dt);
		List<Collider> colliders = Live<Collider>();
		HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < colliders.Count; i++)
			for (int j = i + 1; j < colliders.Count; j++) {
				Collider a = colliders[i], b = colliders[j];
				if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b)) {
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra != null || rb != null) && ra != rb) now.Add((a, b));
				}
			}
		foreach ((Collider, Collider) pair in now)
			if (!touching.Contains(pair)) {
				Enter(pair.Item1, pair.Item2);
				Enter(pair.Item2, pair.Item1);
			}
		touching = now;
	}

	static void Enter (Collider self, Collider other) {
		if (self.destroyed || other.destroyed) return;
		self.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
		Rigidbody body = self.attachedRigidbody;
		if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
	}

	static bool Overlap (Collider a, Collider b) {
		SphereCollider sa = a as SphereCollider, sb = b as SphereCollider;
		if (sa != null && sb != null) return (sa.worldCenter - sb.worldCenter).magnitude < sa.worldRadius + sb.worldRadius;
		if (sa == null) { sa = sb; b = a; }
		MeshCollider mesh = b as MeshCollider;
		if (sa == null || mesh == null) return false;
		Vector3 c = sa.worldCenter;
		float r = sa.worldRadius;
		foreach (Vector3[] t in mesh.Triangles())
			if ((ClosestOnTriangle(c, t[0], t[1], t[2]) - c).magnitude < r) return true;
		return false;
	}

	static Vector3 ClosestOnTriangle (Vector3 p, Vector3 a, Vector3 b, Vector3 c) {
		Vector3 ab = b - a, ac = c - a, ap = p - a;
		float d1 = Vector3.Dot(ab, ap), d2 = Vector3.Dot(ac, ap);
		if (d1 <= 0f && d2 <= 0f) return a;
		Vector3 bp = p - b;
		float d3 = Vector3.Dot(ab, bp), d4 = Vector3.Dot(ac, bp);
		if (d3 >= 0f && d4 <= d3) return b;
		float vc = d1 * d4 - d3 * d2;
		if (vc <= 0f && d1 >= 0f && d3 <= 0f) return a + ab * (d1 / (d1 - d3));
		Vector3 cp = p - c;
		float d5 = Vector3.Dot(ab, cp), d6 = Vector3.Dot(ac, cp);
		if (d6 >= 0f && d5 <= d6) return c;
		float vb = d5 * d2 - d1 * d6;
		if (vb <= 0f && d2 >= 0f && d6 <= 0f) return a + ac * (d2 / (d2 - d6));
		float va = d3 * d6 - d5 * d4;
		if (va <= 0f && d4 - d3 >= 0f && d5 - d6 >= 0f) return b + (c - b) * ((d4 - d3) / ((d4 - d3) + (d5 - d6)));
		float denom = 1f / (va + vb + vc);
		return a + ab * (vb * denom) + ac * (vc * denom);
	}

	public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance) {
		RaycastHit[] hits = RaycastAll(ray, distance);
		hitInfo = new RaycastHit();
		foreach (RaycastHit hit in hits)
			if (hitInfo.collider == null || hit.distance < hitInfo.distance) hitInfo = hit;
		return hitInfo.collider != null;
	}

	public static RaycastHit[] RaycastAll (Ray ray, float distance) {
		List<RaycastHit> hits = new List<RaycastHit>();
		Vector3 o = ray.origin, d = ray.direction;
		foreach (Collider collider in Live<Collider>()) {
			RaycastHit best = new RaycastHit { distance = float.PositiveInfinity };
			SphereCollider sphere = collider as SphereCollider;
			MeshCollider mesh = collider as MeshCollider;
			if (sphere != null) {
				Vector3 m = o - sphere.worldCenter;
				float b = Vector3.Dot(m, d), c = Vector3.Dot(m, m) - sphere.worldRadius * sphere.worldRadius, disc = b * b - c;
				if (c > 0f && disc >= 0f && -b - Mathf.Sqrt(disc) >= 0f) {
					best.distance = -b - Mathf.Sqrt(disc);
					best.point = o + d * best.distance;
					best.normal = (best.point - sphere.worldCenter).normalized;
				}
			} else if (mesh != null) {
				foreach (Vector3[] t in mesh.Triangles()) {
					Vector3 e1 = t[1] - t[0], e2 = t[2] - t[0], p = Vector3.Cross(d, e2);
					float det = Vector3.Dot(e1, p);
					if (Mathf.Abs(det) < 1e-9f) continue;
					Vector3 s = o - t[0], q = Vector3.Cross(s, e1);
					float u = Vector3.Dot(s, p) / det, v = Vector3.Dot(d, q) / det, dist = Vector3.Dot(e2, q) / det;
					// A triangle counts from either side, with its normal flipped to face the ray.
					// Unity's mesh raycasts skip back faces by default.
					if (u < 0f || v < 0f || u + v > 1f || dist < 0f || dist >= best.distance) continue;
					best.distance = dist;
					best.point = o + d * dist;
					best.normal = Vector3.Cross(e1, e2).normalized;
					if (Vector3.Dot(best.normal, d) > 0f) best.normal = -best.normal;
				}
			}
			if (!float.IsInfinity(best.distance) && best.distance <= distance) {
				best.collider = collider;
				hits.Add(best);
			}
		}
		return hits.ToArray();
	}
}
}
