// Stand-in for the GoKit tween library: only the members the game calls. A tween sets a named
// property or field of any target by reflection, eased, after its delay, for its iterations
// (ping-pong plays every other one backwards); "relative" adds the value to the start value and
// "from" tweens swap start and end. Chains run their items in order, with their delays.
// Every live tween advances by Time.deltaTime through Host.onUpdate; a destroyed target drops its tweens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Go keeps the list of live tweens and drops each one whose update reports it finished. A
/// GoTweenConfig collects one binder per property, and a GoTween runs those binders against its
/// target on its first update after the delay, so start values are read then and not when Go.to is
/// called. A GoTweenChain keeps its own clock and passes each item at most the time since that
/// item's start.
/// </summary>
public enum GoEaseType {
	Linear,
	QuadIn,
	QuadOut,
	QuadInOut,
	SineOut,
	QuartOut,
	BackIn,
	ElasticInOut,
	Spring
}

public enum GoLoopType {
	RestartFromBeginning,
	PingPong
}

public enum GoMaterialColorType {
	Color
}

public static class Go {

	public static GoEaseType defaultEaseType;
	static List<AbstractGoTween> tweens = new List<AbstractGoTween>();

	static Go () {
		Host.onUpdate += frame => {
			foreach (AbstractGoTween tween in tweens.ToArray())
				if (tweens.Contains(tween) && tween.update(Time.deltaTime))
					tweens.Remove(tween);
		};
		Host.onReset += () => {
			tweens.Clear();
			defaultEaseType = GoEaseType.Linear;
		};
	}

	public static GoTween to (object target, float duration, GoTweenConfig config) {
		GoTween tween = new GoTween(target, duration, config);
		addTween(tween);
		return tween;
	}

	public static void addTween (AbstractGoTween tween) {
		if (!tweens.Contains(tween))
			tweens.Add(tween);
	}

	public static void killAllTweensWithTarget (object target) {
		tweens.RemoveAll(tween => tween is GoTween && ((GoTween)tween).target == target);
	}
}

public abstract class AbstractGoTween {

	public abstract float totalDuration { get; }

	// Advances the tween; true once it has finished.
	public abstract bool update (float deltaTime);

	public void play () {
		Go.addTween(this);
	}
}

public class GoTween : AbstractGoTween {

	public object target;
	float duration, delay, elapsed;
	int iterations;
	GoLoopType loopType;
	GoEaseType easeType;
	bool isFrom;
	List<Func<object, bool, Action<float>>> properties;
	List<Action<float>> setters;
	Action<AbstractGoTween> onCompleteHandler;

	public GoTween (object target, float duration, GoTweenConfig config) {
		this.target = target;
		this.duration = duration;
		delay = config.delay;
		iterations = config.iterations;
		loopType = config.loopType;
		easeType = config.easeType;
		isFrom = config.isFrom;
		properties = config.properties;
		onCompleteHandler = config.onCompleteHandler;
	}

	public override float totalDuration {
		get { return delay + duration * iterations; }
	}

	public override bool update (float deltaTime) {
		if (target is UnityEngine.Object && (UnityEngine.Object)target == null)
			return true;
		elapsed += deltaTime;
		float time = elapsed - delay;
		if (time < 0)
			return false;
		if (setters == null)
			setters = properties.ConvertAll(bind => bind(target, isFrom));
		int iteration = (int)(time / duration);
		bool done = iterations >= 0 && iteration >= iterations;
		if (done) {
			iteration = iterations - 1;
			time = duration;
		} else
			time -= iteration * duration;
		if (loopType == GoLoopType.PingPong && iteration % 2 == 1)
			time = duration - time;
		float t = Ease(easeType, time / duration);
		foreach (Action<float> set in setters)
			set(t);
		if (done && onCompleteHandler != null)
			onCompleteHandler(this);
		return done;
	}

	static float Ease (GoEaseType type, float t) {
		if (t >= 1)
			return 1;
		if (t <= 0)
			return 0;
		switch (type) {
		case GoEaseType.QuadIn: return t * t;
		case GoEaseType.QuadOut: return t * (2 - t);
		case GoEaseType.QuadInOut: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
		case GoEaseType.SineOut: return Mathf.Sin(t * Mathf.PI / 2);
		case GoEaseType.QuartOut: return 1 - Mathf.Pow(1 - t, 4);
		case GoEaseType.BackIn: return t * t * (2.70158f * t - 1.70158f);
		case GoEaseType.Spring: return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1 - t, 2.2f) + t) * (1 + 1.2f * (1 - t));
		case GoEaseType.ElasticInOut:
			float p = 0.45f, s = p / 4;
			t = t * 2 - 1;
			if (t < 0)
				return -0.5f * Mathf.Pow(2, 10 * t) * Mathf.Sin((t - s) * 2 * Mathf.PI / p);
			return 0.5f * Mathf.Pow(2, -10 * t) * Mathf.Sin((t - s) * 2 * Mathf.PI / p) + 1;
		}
		return t;
	}
}

public class GoTweenChain : AbstractGoTween {

	List<AbstractGoTween> items = new List<AbstractGoTween>();
	List<float> starts = new List<float>();
	float length, elapsed;
	int next;

	public GoTweenChain append (AbstractGoTween tween) {
		items.Add(tween);
		starts.Add(length);
		length += tween.totalDuration;
		return this;
	}

	public GoTweenChain appendDelay (float delay) {
		length += delay;
		return this;
	}

	public override float totalDuration {
		get { return length; }
	}

	public override bool update (float deltaTime) {
		elapsed += deltaTime;
		while (next < items.Count && elapsed > starts[next] && items[next].update(Mathf.Min(deltaTime, elapsed - starts[next])))
			next++;
		return next == items.Count && elapsed >= length;
	}
}

public class GoTweenConfig {

	public List<Func<object, bool, Action<float>>> properties = new List<Func<object, bool, Action<float>>>();
	public float delay;
	public int iterations = 1;
	public GoLoopType loopType;
	public GoEaseType easeType = Go.defaultEaseType;
	public bool isFrom;
	public Action<AbstractGoTween> onCompleteHandler;

	// Each property becomes a binder: given the target (when the tween starts) it reads the start
	// value and returns the setter for an eased 0..1 progress.
	GoTweenConfig add (string name, object endValue, bool isRelative) {
		properties.Add((target, from) => {
			PropertyInfo property = target.GetType().GetProperty(name);
			FieldInfo field = target.GetType().GetField(name);
			Action<object> set = value => {
				if (property != null)
					property.SetValue(target, value, null);
				else
					field.SetValue(target, value);
			};
			object start = property != null ? property.GetValue(target, null) : field.GetValue(target);
			GoSpline path = endValue as GoSpline;
			if (path != null) {
				Vector3 offset = isRelative ? (Vector3)start : Vector3.zero;
				return t => set(path.getPoint(t) + offset);
			}
			object end = endValue;
			if (isRelative)
				end = start is Color ? (object)((Color)start + (Color)end) : (Vector3)start + (Vector3)end;
			if (from) {
				object swap = start;
				start = end;
				end = swap;
				set(start);
			}
			return t => set(Lerp(start, end, t));
		});
		return this;
	}

	static object Lerp (object a, object b, float t) {
		if (t == 1)
			return b;
		if (a is Color)
			return (Color)a + ((Color)b - (Color)a) * t;
		return (Vector3)a + ((Vector3)b - (Vector3)a) * t;
	}

	public GoTweenConfig position (Vector3 endValue, bool isRelative = false) {
		return add("position", endValue, isRelative);
	}

	public GoTweenConfig scale (float endValue, bool isRelative = false) {
		return add("localScale", new Vector3(endValue, endValue, endValue), isRelative);
	}

	public GoTweenConfig eulerAngles (Vector3 endValue, bool isRelative) {
		return add("eulerAngles", endValue, isRelative);
	}

	/// <summary>
	/// colorType is ignored in this stub, which sets a property or field named color on the target
	/// itself. GoKit instead uses the colour type to choose which material colour it tweens.
	/// </summary>
	public GoTweenConfig materialColor (Color endValue, GoMaterialColorType colorType, bool isRelative) {
		return add("color", endValue, isRelative);
	}

	public GoTweenConfig vector3Prop (string propertyName, Vector3 endValue, bool isRelative = false) {
		return add(propertyName, endValue, isRelative);
	}

	public GoTweenConfig colorProp (string propertyName, Color endValue, bool isRelative = false) {
		return add(propertyName, endValue, isRelative);
	}

	public GoTweenConfig positionPath (GoSpline path, bool isRelative) {
		return add("position", path, isRelative);
	}

	public GoTweenConfig setEaseType (GoEaseType easeType) {
		this.easeType = easeType;
		return this;
	}

	public GoTweenConfig setDelay (float seconds) {
		delay = seconds;
		return this;
	}

	public GoTweenConfig setIterations (int iterations, GoLoopType loopType) {
		this.iterations = iterations;
		this.loopType = loopType;
		return this;
	}

	public GoTweenConfig onComplete (Action<AbstractGoTween> onComplete) {
		onCompleteHandler = onComplete;
		return this;
	}
}

// A path through nodes read from StreamingAssets/<name>.asset (x, y, z floats per node):
// Catmull-Rom through the nodes, or straight lines between them.
public class GoSpline {

	List<Vector3> nodes = new List<Vector3>();
	bool useStraightLines;

	public GoSpline (string pathAssetName, bool useStraightLines) {
		byte[] bytes = File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, pathAssetName + ".asset"));
		for (int i = 0; i + 12 <= bytes.Length; i += 12)
			nodes.Add(new Vector3(BitConverter.ToSingle(bytes, i), BitConverter.ToSingle(bytes, i + 4), BitConverter.ToSingle(bytes, i + 8)));
		this.useStraightLines = useStraightLines;
	}

	public Vector3 getPoint (float t) {
		int last = nodes.Count - 1;
		float x = Mathf.Clamp01(t) * last;
		int i = Mathf.Min((int)x, last - 1);
		float u = x - i;
		Vector3 p0 = nodes[Mathf.Max(i - 1, 0)], p1 = nodes[i], p2 = nodes[i + 1], p3 = nodes[Mathf.Min(i + 2, last)];
		if (useStraightLines)
			return p1 + (p2 - p1) * u;
		return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * u * u + (3 * p1 - p0 - 3 * p2 + p3) * u * u * u);
	}
}

public static class GoTransformExtensions {

	public static GoTween scaleTo (this Transform self, float duration, float endValue) {
		return Go.to(self, duration, new GoTweenConfig().scale(endValue));
	}

	public static GoTween scaleTo (this Transform self, float duration, Vector3 endValue) {
		return Go.to(self, duration, new GoTweenConfig().vector3Prop("localScale", endValue));
	}

	public static GoTween scaleFrom (this Transform self, float duration, Vector3 endValue, bool isRelative) {
		GoTweenConfig config = new GoTweenConfig().vector3Prop("localScale", endValue, isRelative);
		config.isFrom = true;
		return Go.to(self, duration, config);
	}

	public static GoTween positionTo (this Transform self, float duration, Vector3 endValue) {
		return Go.to(self, duration, new GoTweenConfig().position(endValue));
	}
}
