/*
 * Click-driven form of the mask effect: each left mouse press toggles between a large and a small
 * mask centred on the cursor, easing the "_Mask" tiling scale over 0.75 seconds. Update picks the
 * target from maskState, PositionAndScaleMask restarts ScaleMask, and each frame the mask follows
 * the mouse and the alpha cutoff is recomputed from the scale. Unlike MaskedTexture, x and y scale
 * are equal here.
 */
using UnityEngine;
using System.Collections;

public class MaskedTextureScaleAndPosition : MonoBehaviour 
{
	public MaskState maskState;
		
	public float maskScale = 44;
	public GameObject logo;
	
	public enum MaskState
	{
		SCALED_UP,
		SCALED_DOWN,
		SCALING_ANIMATION
	}
	
	void Start()
	{
		maskState = MaskState.SCALED_UP;
		SetMaskScale(maskScale);
	}
	
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			switch(maskState)
			{
			// State flips on the click itself, not when the animation ends, so a click
			// mid-animation restarts easing from the current scale.
			case MaskState.SCALED_UP:		PositionAndScaleMask(50f);
											maskState = MaskState.SCALED_DOWN;
				break;
			case MaskState.SCALED_DOWN: 	PositionAndScaleMask(0.5f);
											maskState = MaskState.SCALED_UP;
				break;
			}
		}
	}
	
	void ShowLogo()
	{
		// Fades the logo in over 0.75 s; HideLogo fades it out in 0.1 s.
		iTween.FadeTo(logo, iTween.Hash	(
							"time", 	.75,
	        				"alpha", 	1,
							"easetype",	iTween.EaseType.easeOutQuad));
	}
	
	void HideLogo()
	{
		iTween.FadeTo(logo, iTween.Hash	(
							"time", 	.1,
	        				"alpha", 	0,
							"easetype",	iTween.EaseType.easeInQuint));
	}
	
	void SetMaskPosition(Vector2 _screenPos)
	{
		maskScale = renderer.material.GetTextureScale("_Mask").x;
		
		// Each axis reduces to 0.5 - (pos/screenSize)*scale, e.g. the cursor at mid-screen with
		// scale 2 gives -0.5.
		renderer.material.SetTextureOffset("_Mask", new Vector2((1-_screenPos.x/Screen.width)*maskScale - maskScale + .5f,
																(1-_screenPos.y/Screen.height)*maskScale - maskScale + .5f));
	}
	
	
	void SetMaskScale(float _scale)
	{
		Vector2 _scaleVec = new Vector2(_scale, _scale);
	
		renderer.material.SetTextureScale("_Mask", _scaleVec);
	}
	
	void SetCutoff()
	{
		// Scale is clamped to 0.5..30 before MapRange maps that range onto a 0.45..0.95 cutoff, so
		// scales of 30 and above share the top cutoff.
		float scale = Mathf.Clamp(renderer.material.GetTextureScale("_Mask").x, .5f, 30);
		scale = scale.MapRange(.5f, 30, .45f, .95f);
				Debug.Log(scale);
		renderer.material.SetFloat("_Cutoff", scale);
	}
	
	IEnumerator ScaleMask(float targetScale, float duration)
	{
		float startScale = renderer.material.GetTextureScale("_Mask").x;
	
		float elapsedTime = 0f;
		
		Interpolate.Function	ease = Interpolate.Ease(Interpolate.EaseType.EaseInOutExpo);
		
		while (elapsedTime < duration	)
        {
			elapsedTime += Time.deltaTime;
			SetMaskScale(ease(startScale, targetScale - startScale, elapsedTime, duration));
			SetMaskPosition(Input.mousePosition);
			yield return null;
			// Runs after the yield, so it uses the scale set before the frame was drawn.
			SetCutoff();
		}
	}
	
	public void PositionAndScaleMask( float _scale)
	{	
		SetMaskPosition(Input.mousePosition);
		StopAllCoroutines();
		StartCoroutine(ScaleMask(_scale, 0.75f));
	}
}
