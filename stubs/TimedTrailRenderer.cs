// Stand-in for the TimedTrailRenderer script: while emit is on it keeps the points its transform
// passes through, each aging out after lifeTime; with autoDestruct the object goes once emit is off
// and every point is gone. AdaptSize scales the trail's width. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class TimedTrailRenderer : MonoBehaviour {

	public bool emit = true;
	public float lifeTime = 1f;
	public bool autoDestruct;
	public bool sizeAdapted;
	public float size = 1f;
	public List<Vector3> points = new List<Vector3>();
	List<float> times = new List<float>();

	void Update () {
		while (times.Count > 0 && Time.time - times[0] > lifeTime) {
			points.RemoveAt(0);
			times.RemoveAt(0);
		}
		if (emit && (points.Count == 0 || points[points.Count - 1] != transform.position)) {
			points.Add(transform.position);
			times.Add(Time.time);
		}
		if (autoDestruct && !emit && points.Count == 0)
			Destroy(gameObject);
	}

	// Moves the trail without a streak: the old points are dropped.
	public void JumpTo (Vector3 position) {
		transform.position = position;
		points.Clear();
		times.Clear();
	}

	public void AdaptSize (float factor) {
		size *= factor;
		sizeAdapted = true;
	}
}
