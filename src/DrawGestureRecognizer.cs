using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Takes every touch and tells when it begins and when it ends; the drop reads the touch between.
/// </summary>
public class DrawGestureRecognizer : TKAbstractGestureRecognizer
{
	public event Action<TKTouch> beganEvent;
	public event Action<TKTouch> endedEvent;

	public override bool touchesBegan (List<TKTouch> touches)
	{
		if (beganEvent != null)
			beganEvent(touches[0]);
		return true;
	}

	public override void touchesEnded (List<TKTouch> touches)
	{
		if (endedEvent != null)
			endedEvent(touches[0]);
	}
}
