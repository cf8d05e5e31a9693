/*
 * Controls a start screen built from a masked background, a logo and a soft circle found among the
 * children in Start. Open shrinks the mask to 0.55 at the touch point or screen centre and hides
 * the logo; Close grows it to 80 at the touch and shows the logo; screenState makes a repeated
 * call in the same state do nothing.
 */
using UnityEngine;

public class StartScreenBlekMain : MonoBehaviour {

	public ScreenState screenState;
	LogoBlek logo;
	MaskedTexture bg;
	SoftCircle softCircle;
	
	
	public enum ScreenState
	{
		CLOSED,
		OPEN
	}
	
	void Start () {
	
		screenState = ScreenState.CLOSED;
		bg = gameObject.GetComponentInChildren<MaskedTexture>();
		logo = gameObject.GetComponentInChildren<LogoBlek>();
		softCircle = gameObject.GetComponentInChildren<SoftCircle>();
		
		// Show leaves screenState CLOSED, so the first Open call is not skipped.
		Show();
	}
	
	void Update () 
	{
	}
	
	public void Show()
	{
		logo.ShowLogo();
		Vector2 pos = new Vector2(Screen.width*0.5f, Screen.height*0.5f);
		// Duration 0 skips the easing loop in ScaleMask, so the mask is set at once.
		bg.PositionAndScaleMask(pos, 50, 0);
	}
	
	public void Close(TKTouch touch)
	{
		if(screenState == ScreenState.CLOSED)
			return;
		
		bg.PositionAndScaleMask(touch.position, 80);
		logo.ShowLogo();
		softCircle.Hide();
		screenState = ScreenState.CLOSED;
	}
	
	public void Open(TKTouch touch)
	{
		if(screenState == ScreenState.OPEN)
			return;
		
		bg.PositionAndScaleMask(touch.position, 0.55f);
		logo.HideLogo();
		softCircle.Show();
		screenState = ScreenState.OPEN;
	}
	public void Open()
	{
		if(screenState == ScreenState.OPEN)
			return;
		
		Vector2 pos = new Vector2(Screen.width*0.5f, Screen.height*0.5f);
		bg.PositionAndScaleMask(pos, 0.55f);
		logo.HideLogo();
		screenState = ScreenState.OPEN;
	}
}
