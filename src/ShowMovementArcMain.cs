/*
 * Every 0.2 seconds it asks MainGame whether a gesture exists. While one does, the swipe arrow
 * animation plays once and is marked hidden. When none does, ShowMe is scheduled one second later
 * and checks again before looping the animation.
 */
using UnityEngine;
using System.Collections;

public class ShowMovementArcMain : MonoBehaviour
{
	MainGame mGame;
	int lastDopCount;

	public tk2dSpriteAnimator swipeArow;

	bool isShowing = true;

	IEnumerator Start()
	{
		swipeArow = GetComponent<tk2dSpriteAnimator>();

		mGame = GameObject.Find("MainGameScripts").GetComponent<MainGame>();
		lastDopCount = mGame.dropCount;

		while (true)
		{
			yield return new WaitForSeconds(0.2f);
			lastDopCount = mGame.dropCount;
			if (mGame.HasGesture())
			{
				if (isShowing)
					HideMe();
			}
			else
			{
				if (!isShowing)
					Invoke("ShowMe", 1f);

				// isShowing becomes true as soon as ShowMe is scheduled, so each hide leads to at
				// most one pending Invoke.
				isShowing = true;
			}
		}
	}

	private void HideMe()
	{
		swipeArow.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		swipeArow.PlayFromFrame(0);

		isShowing = false;
	}

	private void ShowMe()
	{
		if (mGame.HasGesture())
			return;
		
		swipeArow.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		swipeArow.PlayFromFrame(0);

		isShowing = true;
	}
}
