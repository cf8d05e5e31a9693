/*
 * Builds the level-select buttons: left and right arrows, plus a Game Center button when useSocial
 * is set. Pressing an arrow steps selectedLevel, an offset from LevelDATA.currentLevel, and sends
 * the new absolute level upward. Holding repeats the step faster and faster. Releasing starts a
 * 0.75 s wait, after which the offset is sent upward with LoadSelectedLevelHandler unless another
 * press arrives. touchState links these handlers, and Escape outside level 0 cancels back to level
 * 0.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectGUI : MonoBehaviour {

	//0 TouchingRight
	//1 TouchingLeft
	//2 WaitingForMoreTouch
	//3 NoTouch
	public enum TouchState { TouchingRight = 0, TouchingLeft = 1, WaitingForMoreTouch = 2, NoTouch = 3 }
	public bool hasTouch;
	/// <summary>
	/// LevelSelectMain reads this to detect user interaction. A new press is accepted only in
	/// NoTouch or WaitingForMoreTouch.
	/// </summary>
	public TouchState touchState;
	private UIContinuousButton btnRight;
	private UIContinuousButton btnLeft;
	private UIContinuousButton gcButton;
	
	/// <summary>
	/// This is an offset from LevelDATA.currentLevel, not an absolute level. It is reset to 0 only
	/// when a press starts from NoTouch.
	/// </summary>
	private int selectedLevel;
	
	/// <summary>
	/// Seconds between repeats while an arrow is held. It is reset to 0.5 on each press and halved
	/// after each repeat.
	/// </summary>
	private float timeBetweenCount;
	
	private bool buttonsShowing;
	
	private float lastTime;
	
	// Use this for initialization
	void Start () {
		
		
		touchState = TouchState.NoTouch;
		
		if (IOSGameCenterManager.useSocial) {
			gcButton = UIContinuousButton.create("gcButton.png", "gcButtonFramed.png",0,50);
			gcButton.pixelsFromBottom(-4);
		}
		
		btnRight = UIContinuousButton.create("arrowRight.png", "arrowRightFramed.png",20,50);
		

		btnRight.pixelsFromBottomRight(2,3);
		btnLeft = UIContinuousButton.create("arrowLeft.png", "arrowLeftFramed.png",20,50);

		btnLeft.pixelsFromBottomLeft(2,2);
		
		if (IOSGameCenterManager.useSocial) {
			gcButton.highlightedTouchOffsets = new UIEdgeOffsets(30);
			gcButton.allowTouchBeganWhenMovedOver = false;
			gcButton.onTouchUpInside += gcButtonTouchUpInside;
			
			// The buttons are created hidden and are revealed by the delayed ShowButtons call.
			gcButton.hidden = true;
		}
		
		btnRight.highlightedTouchOffsets = new UIEdgeOffsets(30);
		btnRight.allowTouchBeganWhenMovedOver = false;
		btnRight.onTouchIsDown += onRightButtonIsDown;
		btnRight.onTouchDown += onRightButtonTouched;
		btnRight.onTouchUpInside += onRightTouchUpInside;
		btnRight.onTouchUp += onRightTouchEnded;


		
		
		btnLeft.highlightedTouchOffsets = new UIEdgeOffsets(30);
		btnLeft.allowTouchBeganWhenMovedOver = false;
		btnLeft.onTouchIsDown += onLeftButtonIsDown;
		btnLeft.onTouchDown += onLeftButtonTouched;
		btnLeft.onTouchUpInside += onLeftTouchUpInside;
		btnLeft.onTouchUp += onLeftTouchEnded;
		
		
		
		timeBetweenCount = 0.5f;
		lastTime = Time.time;
		
		buttonsShowing = false;
		
		
		
		btnLeft.hidden = true;
		btnRight.hidden = true;

		
		// Level 0 shows buttons after 0.1 s and other levels after 1.75 s. OnLevelWasLoaded uses
		// the same delays.
		if (LevelDATA.currentLevel == 0) {
			Invoke("ShowButtons", 0.1f);
		} else {
			Invoke("ShowButtons", 1.75f);
		}
		
	}
	
	void Update () {
		if (LevelDATA.currentLevel > 0) {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				// Cancelling pending invokes stops a scheduled ShowButtons from revealing the
				// buttons while level 0 loads.
				CancelInvoke();
				
				HideButtons();
				
				touchState = TouchState.NoTouch;
				gameObject.SendMessageUpwards("LevelSelectedHandler");
				SingletonMB<AudioManager>.Instance.PlayLevelChangeButtonSound();
				gameObject.SendMessageUpwards("LoadZeroLevelHandler");
				
			}
		}
		
		
		
		
		
	}

	void gcButtonTouchUpInside(UIButton button)
	{
		SingletonMB<IOSGameCenterManager>.Instance.ShowGameCenter();
	}
	
	void onLeftButtonTouched(UIButton button) {
		if (touchState != TouchState.NoTouch && touchState != TouchState.WaitingForMoreTouch) {
			return;
		}
		// A press during the wait keeps the current offset, so stepping continues from it instead
		// of starting again at 0.
		if (touchState == TouchState.NoTouch) {
			selectedLevel = 0;
		}
		touchState = TouchState.TouchingLeft;
		// Stopping coroutines cancels a pending HandleSelection, so the level is not committed
		// while the user is still choosing.
		StopAllCoroutines();

		
		
		timeBetweenCount = 0.5f;
		lastTime = Time.time;
		LevelDown();
		
	}
	
	void onLeftButtonIsDown(UIButton button)
	{
		if (touchState != TouchState.TouchingLeft) return;
		
		// Held-button timing: the first repeat comes after 0.5 s, then 0.25, 0.125, 0.0625 and
		// 0.03125. Halving then stops because 0.03125 is not above 0.05.
		if (Time.time - lastTime > timeBetweenCount) {
			LevelDown();
			if (timeBetweenCount > 0.05f) timeBetweenCount *= 0.5f;
			
			lastTime = Time.time;
		}
	}
	
	void onLeftTouchUpInside (UIButton button) {
		
	}
	
	void onLeftTouchEnded(UIButton button) {
		if (touchState == TouchState.TouchingLeft) {
			touchState = TouchState.WaitingForMoreTouch;
			// Restarting the coroutine means the 0.75 s wait always counts from the latest
			// release.
			StopCoroutine("HandleSelection");
			StartCoroutine("HandleSelection");
		}
		
	}
	
	
	
	
	
	void onRightButtonTouched (UIButton button) {
		
		
		if (touchState != TouchState.NoTouch && touchState != TouchState.WaitingForMoreTouch) {
			return;
		}
		
		
		StopAllCoroutines();
		if (touchState == TouchState.NoTouch) {
			selectedLevel = 0;
		}
		touchState = TouchState.TouchingRight;

		timeBetweenCount = 0.5f;
		lastTime = Time.time;
		LevelUp();
		
	}
	
	void onRightButtonIsDown(UIButton button)
	{
		if (touchState != TouchState.TouchingRight) return;
		
		if (Time.time - lastTime > timeBetweenCount) {
			LevelUp();
			if (timeBetweenCount > 0.05f) timeBetweenCount *= 0.5f;
			
			lastTime = Time.time;
		}
	}
	
	void onRightTouchUpInside (UIButton button) {
		
	}
	
	
	void onRightTouchEnded (UIButton button) {
		if (touchState == TouchState.TouchingRight) {
			touchState = TouchState.WaitingForMoreTouch;
			StopCoroutine("HandleSelection");
			StartCoroutine("HandleSelection");
		}
		
	}
	
	void LevelUp() 
	{
		// isLevelPossible is given the offset. After a step, the right arrow hides when one more
		// step is not possible, and the left arrow is shown again.
		if (LevelDATA.isLevelPossible(selectedLevel + 1)) {
			selectedLevel++;
			// Handlers receive the absolute level. For example, currentLevel 4 with offset 2 sends
			// 6.
			gameObject.SendMessageUpwards("LevelSelectedHandler", LevelDATA.currentLevel + selectedLevel);
			SingletonMB<AudioManager>.Instance.PlayLevelChangeButtonSound();
			
			if (!LevelDATA.isLevelPossible(selectedLevel + 1)) {
				btnRight.hidden = true;
			}
			btnLeft.hidden = false;
		}
	}
	
	void LevelDown () 
	{
		if (LevelDATA.isLevelPossible(selectedLevel - 1)) {
			selectedLevel--;
			gameObject.SendMessageUpwards("LevelSelectedHandler", LevelDATA.currentLevel + selectedLevel);
			SingletonMB<AudioManager>.Instance.PlayLevelChangeButtonSound();
			// This mirrors LevelUp: the left arrow hides at the lower limit and the right arrow is
			// shown again.
			if (!LevelDATA.isLevelPossible(selectedLevel - 1)) {
				btnLeft.hidden = true;
			}
			btnRight.hidden = false;
		}
	}
	
	
	/// <summary>
	/// The selection is committed only if the state is still WaitingForMoreTouch after 0.75 s.
	/// Unlike LevelSelectedHandler, the value sent is the offset, not the absolute level.
	/// </summary>
	IEnumerator HandleSelection()
	{
		yield return new WaitForSeconds(0.75f);
		if (touchState == TouchState.WaitingForMoreTouch) {
			touchState = TouchState.NoTouch;
			gameObject.SendMessageUpwards("LoadSelectedLevelHandler", selectedLevel);
			HideButtons();
		}
	}
	
	/// <summary>
	/// buttonsShowing makes repeated calls no-ops until HideButtons runs. At level 0 only the Game
	/// Center button appears. Each arrow is shown only if a one-step move in its direction is
	/// possible.
	/// </summary>
	void ShowButtons() {
		if (buttonsShowing) return;
		buttonsShowing = true;
		
		if (IOSGameCenterManager.useSocial) {
		
			gcButton.alphaTo(0.2f, 1, Easing.Linear.easeIn);
			gcButton.disabled = false;
			gcButton.hidden = false;
		}
		
		if (LevelDATA.currentLevel == 0) return;

		btnLeft.alphaTo(0.2f, 1, Easing.Linear.easeIn);
		btnRight.alphaTo(0.2f, 1, Easing.Linear.easeIn);
		
		btnLeft.disabled = false;
		btnRight.disabled = false;
		if (!LevelDATA.isLevelPossible(-1)) {
			btnLeft.hidden = true;
		} else {
			btnLeft.hidden = false;
		}
		if (!LevelDATA.isLevelPossible(1)) {
			btnRight.hidden = true;
		} else {
			btnRight.hidden = false;
		}

	}
	
	/// <summary>
	/// The buttons are faded to alpha 0 and disabled rather than hidden, so ShowButtons can fade
	/// them back.
	/// </summary>
	void HideButtons() {
		if (!buttonsShowing) return;
		buttonsShowing = false;
		
		btnLeft.alphaTo(0.01f, 0, Easing.Linear.easeIn);
		btnRight.alphaTo(0.01f, 0, Easing.Linear.easeIn);
		
		btnLeft.disabled = true;
		btnRight.disabled = true;
		
		if (IOSGameCenterManager.useSocial) {
		
			gcButton.alphaTo(0.01f, 0, Easing.Linear.easeIn);
			gcButton.disabled = true;
		}
	}
	
	
	
	/// <summary>
	/// Buttons are shown again after each scene load, but only if they were hidden before, because
	/// of the buttonsShowing guard.
	/// </summary>
	void OnLevelWasLoaded(int lvl) {
		if (LevelDATA.currentLevel == 0) {
			Invoke("ShowButtons", 0.1f);
		} else {
			Invoke("ShowButtons", 1.75f);
		}
	}
	
	public void Hide() {
		HideButtons();
		
	}
	
	/// <summary>
	/// Only the right arrow is revealed, and buttonsShowing is not set, so a later ShowButtons
	/// still runs in full.
	/// </summary>
	public void ShowLevelUpButton() 
	{
		if (LevelDATA.isLevelPossible(1)) {
			btnRight.disabled = false;
			btnRight.hidden = false;
			btnRight.alphaTo(0.2f, 1, Easing.Linear.easeIn);
		}
	}
}
