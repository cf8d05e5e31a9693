// Stand-in for the TouchKit touch and gesture library: the mouse of the Input stand-in is the one
// touch. A hidden TouchKit object in the scene hands it to the added recognizers each frame
// (began, moved, ended); the recognizers go with the scene that added them.
using UnityEngine;
using System;
using System.Collections.Generic;

public enum TKGestureRecognizerState { Possible, Began, Recognized, Failed }

public class TKTouch
{
	public Vector2 position;
	public TouchPhase phase;
}

public abstract class TKAbstractGestureRecognizer
{
	public TKGestureRecognizerState state = TKGestureRecognizerState.Possible;
	protected List<TKTouch> _trackingTouches = new List<TKTouch>();

	public virtual bool touchesBegan (List<TKTouch> touches)
	{
		return false;
	}

	public virtual void touchesMoved (List<TKTouch> touches)
	{
	}

	public virtual void touchesEnded (List<TKTouch> touches)
	{
	}

	public Vector2 touchLocation ()
	{
		Vector2 sum = Vector2.zero;
		foreach (TKTouch touch in _trackingTouches)
			sum += touch.position;
		return sum / _trackingTouches.Count;
	}
}

public class TKTapRecognizer : TKAbstractGestureRecognizer
{
	public event Action<TKTapRecognizer> gestureRecognizedEvent;
	public int numberOfTouchesRequired = 1;
	float maxDuration = 0.5f;
	float maxMovement = 10f;
	float startTime;
	Vector2 startPosition;

	public override bool touchesBegan (List<TKTouch> touches)
	{
		// Only the mouse's single touch ever arrives, so a tap that needs more touches never
		// begins here. TouchKit on a multitouch screen does recognize it.
		if (state != TKGestureRecognizerState.Possible || touches.Count != numberOfTouchesRequired)
			return false;
		_trackingTouches.AddRange(touches);
		startTime = Time.time;
		startPosition = touches[0].position;
		state = TKGestureRecognizerState.Began;
		return true;
	}

	public override void touchesMoved (List<TKTouch> touches)
	{
		if (_trackingTouches.Count > 0 && Vector2.Distance(_trackingTouches[0].position, startPosition) >= maxMovement)
			state = TKGestureRecognizerState.Failed;
	}

	public override void touchesEnded (List<TKTouch> touches)
	{
		if (_trackingTouches.Count == 0)
			return;
		touchesMoved(touches);
		if (state == TKGestureRecognizerState.Began && Time.time - startTime < maxDuration)
		{
			state = TKGestureRecognizerState.Recognized;
			if (gestureRecognizedEvent != null)
				gestureRecognizedEvent(this);
		}
		_trackingTouches.Clear();
		state = TKGestureRecognizerState.Possible;
	}
}

public class TouchKit : MonoBehaviour
{
	static TouchKit _instance;
	List<TKAbstractGestureRecognizer> recognizers = new List<TKAbstractGestureRecognizer>();
	TKTouch touch;

	static TouchKit instance
	{
		get
		{
			if (_instance == null)
				_instance = new GameObject("TouchKit").AddComponent<TouchKit>();
			return _instance;
		}
	}

	public static void addGestureRecognizer (TKAbstractGestureRecognizer recognizer)
	{
		instance.recognizers.Add(recognizer);
	}

	public static void removeGestureRecognizer (TKAbstractGestureRecognizer recognizer)
	{
		instance.recognizers.Remove(recognizer);
	}

	void Update ()
	{
		Vector2 mouse = Input.mousePosition;
		bool down = Input.GetMouseButton(0);
		if (touch == null && !down)
			return;
		if (touch == null)
			touch = new TKTouch { phase = TouchPhase.Began };
		else if (!down)
			touch.phase = TouchPhase.Ended;
		else
			touch.phase = mouse != touch.position ? TouchPhase.Moved : TouchPhase.Stationary;
		touch.position = mouse;
		List<TKTouch> touches = new List<TKTouch>() { touch };
		foreach (TKAbstractGestureRecognizer r in recognizers.ToArray())
		{
			if (touch.phase == TouchPhase.Began)
				r.touchesBegan(touches);
			else if (touch.phase == TouchPhase.Moved)
				r.touchesMoved(touches);
			else if (touch.phase == TouchPhase.Ended)
				r.touchesEnded(touches);
		}
		if (touch.phase == TouchPhase.Ended)
			touch = null;
	}
}
