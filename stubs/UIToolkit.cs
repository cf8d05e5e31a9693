// Stand-in for the UIToolkit GUI library: buttons as blank placeholder images of a fixed size,
// placed in screen pixels, with touch events from the Input stand-in's mouse each frame (before
// the scripts' Update) and alpha tweens eased by Easing. The buttons belong to the toolkit's scene
// object and go with its scene.
using UnityEngine;
using System;
using System.Collections.Generic;

public struct UIEdgeOffsets
{
	public int top, left, bottom, right;

	public UIEdgeOffsets (int offset)
	{
		top = left = bottom = right = offset;
	}
}

public static class Easing
{
	public static class Linear
	{
		public static float easeIn (float t)
		{
			return t;
		}
	}

	public static class Quartic
	{
		public static float easeIn (float t)
		{
			return t * t * t * t;
		}

		public static float easeOut (float t)
		{
			t -= 1f;
			return 1f - t * t * t * t;
		}
	}
}

public class UIButton
{
	static List<UIButton> buttons = new List<UIButton>();

	public event Action<UIButton> onTouchDown;
	public event Action<UIButton> onTouchUp;
	public event Action<UIButton> onTouchUpInside;
	public UIEdgeOffsets highlightedTouchOffsets;
	public bool allowTouchBeganWhenMovedOver = true;
	public bool hidden;
	public bool disabled;
	public float alpha = 1f;
	int width = 64;
	public int height = 64;
	Vector2 position;
	bool touched;
	float alphaStart, alphaEnd, alphaTime, alphaDuration;
	Func<float, float> alphaEase;

	static GameObject toolkit;

	static UIButton ()
	{
		Host.onInput += () => { if (toolkit == null) buttons.Clear(); foreach (UIButton button in buttons.ToArray()) button.Step(); };
		Host.onReset += () => buttons.Clear();
	}

	/// <summary>
	/// Both file names are ignored and every button is 64 by 64 pixels here; UIToolkit takes a
	/// button's size from its named image in the texture atlas.
	/// </summary>
	public static UIButton create (string filename, string highlightedFilename, int xPos, int yPos)
	{
		return Add(new UIButton(), xPos, yPos);
	}

	protected static T Add<T> (T button, int xPos, int yPos) where T : UIButton
	{
		button.position = new Vector2(xPos, Screen.height - yPos - button.height);
		if (toolkit == null)
		{
			buttons.Clear();
			toolkit = new GameObject("UIToolkit");
		}
		buttons.Add(button);
		return button;
	}

	public void pixelsFromCenter (int yPixels, int xPixels)
	{
		position = new Vector2((Screen.width - width) / 2 + xPixels, (Screen.height - height) / 2 - yPixels);
	}

	public void pixelsFromBottom (int yPixels)
	{
		position = new Vector2((Screen.width - width) / 2, yPixels);
	}

	public void pixelsFromBottomLeft (int yPixels, int xPixels)
	{
		position = new Vector2(xPixels, yPixels);
	}

	public void pixelsFromBottomRight (int yPixels, int xPixels)
	{
		position = new Vector2(Screen.width - width - xPixels, yPixels);
	}

	public void alphaTo (float duration, float target, Func<float, float> ease)
	{
		alphaStart = alpha;
		alphaEnd = target;
		alphaTime = 0f;
		alphaDuration = duration;
		alphaEase = ease;
	}

	public void alphaFrom (float duration, float from, Func<float, float> ease)
	{
		alphaTo(duration, alpha, ease);
		alpha = alphaStart = from;
	}

	bool Contains (Vector2 point, UIEdgeOffsets offsets)
	{
		return point.x >= position.x - offsets.left && point.x <= position.x + width + offsets.right
			&& point.y >= position.y - offsets.bottom && point.y <= position.y + height + offsets.top;
	}

	void Step ()
	{
		if (alphaEase != null)
		{
			alphaTime += Time.deltaTime;
			float t = Mathf.Clamp01(alphaTime / alphaDuration);
			alpha = alphaStart + (alphaEnd - alphaStart) * alphaEase(t);
			if (t >= 1f)
				alphaEase = null;
		}

		Vector2 mouse = Input.mousePosition;
		if (!touched)
		{
			if (Input.GetMouseButton(0) && !hidden && !disabled && (Input.GetMouseButtonDown(0) || allowTouchBeganWhenMovedOver) && Contains(mouse, new UIEdgeOffsets()))
			{
				touched = true;
				if (onTouchDown != null)
					onTouchDown(this);
			}
		}
		else if (!Input.GetMouseButton(0))
		{
			touched = false;
			if (onTouchUp != null)
				onTouchUp(this);
			if (Contains(mouse, highlightedTouchOffsets) && onTouchUpInside != null)
				onTouchUpInside(this);
		}
		if (touched)
			TouchIsDown();
	}

	protected virtual void TouchIsDown ()
	{
	}
}

public class UIContinuousButton : UIButton
{
	public event Action<UIButton> onTouchIsDown;

	public static new UIContinuousButton create (string filename, string highlightedFilename, int xPos, int yPos)
	{
		return Add(new UIContinuousButton(), xPos, yPos);
	}

	protected override void TouchIsDown ()
	{
		if (onTouchIsDown != null)
			onTouchIsDown(this);
	}
}
