/*
 * Shows the selected level number as a child GUIText that fades in and out by tweening its
 * material alpha to black at full or zero opacity. It starts transparent and inactive. Show
 * updates the text on every call but fades in only when the text is hidden.
 */
using UnityEngine;

public class LevelNumberMain : MonoBehaviour {

	private GUIText numberText;
	private bool showing;


	// Use this for initialization
	void Start () {
		numberText = gameObject.GetComponentInChildren<GUIText>();
		showing = false;
		numberText.material.color = new Color(0,0,0,0);
		numberText.gameObject.SetActive(false);
	}
	
	public void SetNumber (int levelNumber) {
		
		numberText.text = levelNumber.ToString();

		
	}

	
	public void Show(int lvlNumber)
	{
		SetNumber(lvlNumber);
		// While already showing, repeated calls only replace the text, so holding an arrow does
		// not restart the fade.
		if (!showing) {
			Go.killAllTweensWithTarget(numberText.material);
			Go.to( numberText.material, 0.15f, new GoTweenConfig()
			            .colorProp( "color", new Color(0,0,0,1), false).setDelay(0.15f)
			            );
		}
		numberText.gameObject.SetActive(true);
		showing = true;
	}
	
	public void Hide() {
		Go.killAllTweensWithTarget(numberText.material);
		Go.to( numberText.material, 0.2f, new GoTweenConfig()
		            .colorProp( "color", new Color(0,0,0,0), false).setDelay(0.02f)
		            .onComplete(f => {
			    // The null check covers the text object being destroyed before the fade finishes.
			    if (numberText != null) numberText.gameObject.SetActive(false);
			})
		            );
		// showing is cleared at once, so a Show during this fade-out kills the tween, including
		// its deactivation, and fades back in.
		showing = false;
		
	}
	
}
