// Stand-in for the iTween animation library: FadeTo/FadeFrom (alpha of the renderer's material
// colour), ScaleTo (localScale) and MoveTo (position), read from the Hashtable keys the game passes
// ("time", "delay", "alpha"/"amount", "x", "y", "z", "easetype", "oncomplete"). Each tween is an
// iTween component on the target, driven by its Update; "oncomplete" is sent to the target as a message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType {
		easeInQuad,
		easeOutQuad,
		easeInQuint,
		easeOutQuint,
		easeOutBack
	}

	string property;
	Hashtable args;
	Vector3 from, to;
	bool started;
	float elapsed;

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void FadeTo (GameObject target, Hashtable args) {
		Launch(target, "alpha", args, false);
	}

	// "From" tweens jump to the given value at once and go back to the current one.
	public static void FadeFrom (GameObject target, Hashtable args) {
		Launch(target, "alpha", args, true);
	}

	public static void ScaleTo (GameObject target, Hashtable args) {
		Launch(target, "scale", args, false);
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Launch(target, "position", args, false);
	}

	public static void Stop (GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.enabled = false;
			Destroy(tween);
		}
	}

	static void Launch (GameObject target, string property, Hashtable args, bool isFrom) {
		iTween tween = target.AddComponent<iTween>();
		tween.property = property;
		tween.args = args;
		if (isFrom) {
			tween.to = tween.Get();
			tween.from = tween.Given(tween.to);
			tween.Set(tween.from);
			tween.started = true;
		}
	}

	Vector3 Given (Vector3 value) {
		if (property == "alpha")
			return new Vector3(Number(args.Contains("amount") ? "amount" : "alpha", value.x), 0, 0);
		return new Vector3(Number("x", value.x), Number("y", value.y), Number("z", value.z));
	}

	float Number (string key, float otherwise) {
		return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	Vector3 Get () {
		if (property == "alpha")
			return new Vector3(renderer.material.color.a, 0, 0);
		return property == "scale" ? transform.localScale : transform.position;
	}

	void Set (Vector3 value) {
		if (property == "alpha") {
			Color color = renderer.material.color;
			color.a = value.x;
			renderer.material.color = color;
		} else if (property == "scale")
			transform.localScale = value;
		else
			transform.position = value;
	}

	void Update () {
		elapsed += Time.deltaTime;
		float time = elapsed - Number("delay", 0);
		if (time < 0)
			return;
		if (!started) {
			from = Get();
			to = Given(from);
			started = true;
		}
		float duration = Number("time", 1);
		if (duration > 0 && time < duration) {
			Set(from + (to - from) * Ease((EaseType)args["easetype"], time / duration));
			return;
		}
		Set(to);
		enabled = false;
		Destroy(this);
		if (args.Contains("oncomplete"))
			gameObject.SendMessage((string)args["oncomplete"]);
	}

	static float Ease (EaseType type, float t) {
		switch (type) {
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeOutQuad: return t * (2 - t);
		case EaseType.easeInQuint: return t * t * t * t * t;
		case EaseType.easeOutQuint: return 1 - Mathf.Pow(1 - t, 5);
		}
		t -= 1;
		return t * t * (2.70158f * t + 1.70158f) + 1;
	}
}
