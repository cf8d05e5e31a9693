/*
 * Drives a circular mask on this object's material: a screen position becomes an offset for the
 * "_Mask" texture, and the mask's tiling scale is eased toward a target over time.
 * PositionAndScaleMask stores the position and starts ScaleMask, which rescales and repositions
 * the mask each frame and then snaps the scale to a fixed end value.
 */
using UnityEngine;
using System.Collections;

public class MaskedTexture : MonoBehaviour 
{
	public MaskState maskState;
	
	public float maskScale;
	Vector2 maskPosition;
	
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
	
	
	
	void SetMaskPosition()
	{
		// Reads back the scale last written so the offset matches it; the y term uses 0.75 of it,
		// the same ratio SetMaskScale applies.
		maskScale = renderer.material.GetTextureScale("_Mask").x;
		
		// Each axis reduces to 0.5 - (pos/screenSize)*scale, e.g. a mid-screen point with scale 2
		// gives -0.5.
		renderer.material.SetTextureOffset("_Mask", new Vector2((1-maskPosition.x/Screen.width)*maskScale - maskScale + .5f, (1-maskPosition.y/Screen.height)*(maskScale*.75f) - maskScale*.75f + .5f));
	}
	
	
	void SetMaskScale(float _scale)
	{
		// Y scale is 0.75 of x, e.g. 50 gives (50, 37.5).
		Vector2 _scaleVec = new Vector2(_scale, _scale*.75f);

		renderer.material.SetTextureScale("_Mask", _scaleVec);
	}
	
	void SetCutoff()
	{
		float scale = Mathf.Clamp(renderer.material.GetTextureScale("_Mask").x, .5f, 30);
		scale = scale.MapRange(.5f, 30, .45f, .95f);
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
			// With a duration of 0 this loop body never runs and only the snap below takes effect.
			SetMaskScale(ease(startScale, targetScale - startScale, elapsedTime , duration));
			SetMaskPosition();
			yield return null;
		}
		
		// Targets above 40 snap to 55 with x moved far off-screen; others snap to 0.39, so 50 and
		// 80 end at 55 and 0.55 ends at 0.39.
		if(targetScale > 40)
		{
			maskPosition.x = 9999;
			SetMaskScale(55f);
		}
		else
		{
			SetMaskScale(.39f);
		}
		
		SetMaskPosition();
	}
	
	public void PositionAndScaleMask(Vector2 _position, float _scale, float duration = 0.75f)
	{	
		maskPosition = _position;
		SetMaskPosition();

		// Stopping earlier coroutines first keeps two ScaleMask loops from writing the scale at
		// once.
		StopAllCoroutines();
		StartCoroutine(ScaleMask( _scale, duration));
	}
}
