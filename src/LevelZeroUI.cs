/*
 * After a 2.5 s delay, creates a logo and a subtitle image centred on screen and fades them in
 * over 2 s and 3 s. HideLogo fades both out, but only once ShowLogo has run.
 */
using UnityEngine;

public class LevelZeroUI : MonoBehaviour {

	private UIButton logo;
	private UIButton logoSub;
	
	
	
	// Use this for initialization
	void Start () {
		Invoke("ShowLogo", 2.5f);
		
	}
	
	public void ShowLogo() {
		logo = UIButton.create("AfrikaTxt.png", "AfrikaTxt.png", 0, 0);
		logo.pixelsFromCenter(0, 0);
		logo.alphaFrom(2, 0, Easing.Quartic.easeIn);
		
		logoSub = UIButton.create("for_friend.png", "for_friend.png", 0, 0);
		// The subtitle offset is half the logo height plus three subtitle heights. For example, a
		// logo 100 high and a subtitle 20 high give 50 + 60 = 110.
		logoSub.pixelsFromCenter ((int)(logo.height * 0.5f + logoSub.height * 3), 0);
		logoSub.alphaFrom(3, 0, Easing.Quartic.easeIn);
		

	}
	
	public void HideLogo() {
		
		if (logo != null) {
			logo.alphaTo(0.25f, 0, Easing.Quartic.easeOut);
			logoSub.alphaTo(0.1f, 0, Easing.Quartic.easeOut);			
			
		}
	}
	
}
