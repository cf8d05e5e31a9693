/*
 * Start makes the logo invisible at once. ShowLogo and HideLogo stop any running tween before
 * fading, so fade-in and fade-out never overlap.
 */
using UnityEngine;

public class LogoBlek : MonoBehaviour 
{
	void Start () 
	{
		iTween.FadeTo(gameObject, iTween.Hash("time", 0, "alpha", 0));
	}

	public void ShowLogo()
	{
		iTween.Stop(gameObject);
		iTween.FadeTo(gameObject, iTween.Hash("time", 0.75, "alpha", 1, "delay", 0.5, "easetype", iTween.EaseType.easeOutQuad));
	}

	public void HideLogo()
	{
		iTween.Stop(gameObject);
		iTween.FadeTo(gameObject, iTween.Hash("time", 0.35, "alpha", 0, "easetype", iTween.EaseType.easeOutQuad));
	}
}
