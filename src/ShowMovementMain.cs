/*
 * Shows a swipe hint, an arrow plus a sliding hand, until the main game reports a gesture. After a
 * 2.5 second delay it polls every 0.2 seconds, hiding the hint while a gesture exists and
 * scheduling it to reappear once none does. isShowing is set as soon as a reshow is queued, which
 * keeps later polls from queuing more. HideAll fades both the arrow and the hand out.
 */
using UnityEngine;
using System.Collections;

public class ShowMovementMain : MonoBehaviour {
	
	private MainGame mGame;
	
	private bool isShowing = true;
	
	public Transform swipeArow;
	public Transform swipeHand;
	
	private int lastDopCount;
	
// Use this for initialization
	IEnumerator Start () {
		mGame = GameObject.Find("MainGameScripts").GetComponent<MainGame>();
		lastDopCount = mGame.dropCount;
		HideMe();
		yield return new WaitForSeconds(2.5f);
		ShowMe();
		while (true) {
			yield return new WaitForSeconds(.2f);
			lastDopCount = mGame.dropCount;
			if (mGame.HasGesture()) {
				if (isShowing) {
					HideMe();
				}
			} else {
				if (!isShowing) {
					// Delayed by one second, and ShowMe re-checks HasGesture, so a gesture made
					// during the delay keeps the hint hidden.
					Invoke("ShowMe", 1f);
				}
				isShowing = true;
			}
		}
		
	}
	
	
	private void HideMe()
	{
		
		swipeArow.animation.Play("hide_arrow");
		
		tk2dSprite sp = swipeHand.GetComponent<tk2dSprite>();
		// Fades the hand's alpha to 0 over 0.1 seconds, then stops its slide animation and hides
		// the renderer.
		Go.to(sp, 0.1f, new GoTweenConfig()
			.colorProp("color", new Color(1f,0f,1f,0f))
			.setEaseType(GoEaseType.QuadOut)
			.onComplete(delegate (AbstractGoTween twn) {
			swipeHand.parent.animation.Stop("HandSlideArc");
			swipeHand.renderer.enabled = false;
		}
		)
		);
		isShowing = false;
	}
	
	
	
	private void ShowMe()
	{
		if (mGame.HasGesture()) {
			return;
		}
		swipeArow.animation.Play("show_arrow");
		// Rewinding restarts the arc from its beginning rather than resuming where it was stopped.
		swipeHand.parent.animation.Rewind("HandSlideArc");
		swipeHand.parent.animation.Play("HandSlideArc");
		StartCoroutine("SetHandVisible");

		isShowing = true;
	}
	
	IEnumerator SetHandVisible()
	{
		// Waits one frame, then enables the hand only if a gesture has not appeared in the
		// meantime.
		yield return null;
		if(!mGame.HasGesture()) {
			swipeHand.renderer.enabled = true;
		}
	}
	
	public void HideAll()
	{
		tk2dSprite sp = swipeHand.GetComponent<tk2dSprite>();
		Go.to(sp, 0.1f, new GoTweenConfig()
			.colorProp("color", new Color(1f,0f,1f,0f))
			.setEaseType(GoEaseType.QuadOut)
			.onComplete(delegate (AbstractGoTween twn) {
			swipeHand.parent.animation.Stop("HandSlideArc");
			swipeHand.renderer.enabled = false;
		}
		)
		);
		// The arrow gets the same fade, but only its renderer is disabled.
		sp = swipeArow.GetComponent<tk2dSprite>();
		Go.to(sp, 0.1f, new GoTweenConfig()
			.colorProp("color", new Color(1f,0f,1f,0f))
			.setEaseType(GoEaseType.QuadOut)
			.onComplete(delegate (AbstractGoTween twn) {
			swipeArow.renderer.enabled = false;
		}
		)
		);
	}
	
}
