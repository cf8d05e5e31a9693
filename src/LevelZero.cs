/*
 * Fades the camera's background colour in two steps: after one second it blends to color1 over 0.5
 * seconds, then 0.65 seconds later it starts a 1.75 second blend to color2. CameraColorTo lets
 * other code start the same kind of fade.
 */
using UnityEngine;
using System.Collections;

public class LevelZero : MonoBehaviour
{
	public Color color1;
	public Color color2;

	IEnumerator Start()
	{
		yield return new WaitForSeconds(1.0f);
		StartCoroutine(CColorTo(color1, 0.5f));
		yield return new WaitForSeconds(0.65f);
		StartCoroutine(CColorTo(color2, 1.75f));
	}

	IEnumerator CColorTo (Color newColor, float _duration) 
	{ 
		Color currentColor = camera.backgroundColor; 
		float startTime = Time.time; 
		float t         = Mathf.Clamp01(Time.time / _duration); 
		while (true) 
		{ 
			// t is the fraction of the duration that has passed; with a duration of 0.5 and 0.25
			// seconds gone, t is 0.5. Color.Lerp clamps t, so the last frame lands on newColor
			// before the loop breaks at t >= 1.
			t = (Time.time - startTime + float.Epsilon) / _duration; 
			camera.backgroundColor = Color.Lerp(currentColor, newColor, t); 
			if (t >= 1.0f) 
				break; 
			
			yield return null; 
		} 
	} 

	public void CameraColorTo (Color newColor, float duration) 
	{ 
		StartCoroutine(CColorTo(newColor, duration)); 
	}
}
