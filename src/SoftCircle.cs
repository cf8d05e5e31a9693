/*
 * Shows a soft circle under the mouse: it is made invisible at start, Show moves it to the cursor
 * and grows and fades it in, and the scale tween's oncomplete callback calls Hide, which shrinks
 * and fades it out.
 */
using UnityEngine;

public class SoftCircle : MonoBehaviour {

	Vector3 origScale;
	
	void Start()
	{
		iTween.FadeTo(gameObject, iTween.Hash("time",0, "alpha", 0));
		origScale = gameObject.transform.localScale;
	}
	
	public void Show()
	{
		Vector3 pos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		// Keeps the object's own y so only x and z follow the cursor.
		pos.y = gameObject.transform.position.y;
		gameObject.transform.position = pos;
		
		// Starting at 15% of the original size lets the tween to 125% on x and z pop outward.
		gameObject.transform.localScale = origScale * 0.15f;
		
		iTween.ScaleTo(gameObject, iTween.Hash("oncomplete", "Hide", "time", .15, "x", origScale.x*1.25f, "z", origScale.z*1.25f, "easetype", iTween.EaseType.easeOutBack));
		iTween.FadeFrom(gameObject, iTween.Hash("time", .25, "alpha", 1, "amount", 0, "easetype", iTween.EaseType.easeOutQuad));
	}
	
	public void Hide()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("time", .35, "x", 0.25, "z", 0.25, "easetype", iTween.EaseType.easeInQuad));
		iTween.FadeFrom(gameObject, iTween.Hash("time", .5, "alpha", 0, "amount", 1, "easetype", iTween.EaseType.easeInQuad));
	}
}
