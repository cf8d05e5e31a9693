/*
 * Fades a full-screen front plane in and out by tweening only the alpha of its material colour
 * with Go. The plane is a single lazily created instance loaded from the "FrontPlane" resource and
 * kept across scene loads. isShowing makes Show and Hide no-ops when the plane is already in that
 * state. ForceShow skips that check.
 */
using UnityEngine;

public class FrontPlaneMain : MonoBehaviour {

	public static FrontPlaneMain instance;
	private bool isShowing;
	
	private Color myColor;
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this.gameObject);

	}
	
	/// <summary>
	/// The object is created only on the first call, and later calls return the cached instance. It
	/// starts marked as showing, so a Show call has no effect until Hide has run once.
	/// </summary>
	public static FrontPlaneMain Instance () {
		if (instance == null) {
			
			GameObject go = Instantiate(Resources.Load("FrontPlane", typeof(GameObject))) as GameObject;
			instance = go.GetComponent<FrontPlaneMain>();
			
			// The x position is the screen ratio times CAMERA_SIZE, so the plane's placement
			// follows the screen's aspect ratio.
			go.transform.position = new Vector3(SingletonMB<ScreenHelper>.Instance.screenRatio * SingletonMB<ScreenHelper>.Instance.CAMERA_SIZE, 12, SingletonMB<ScreenHelper>.Instance.CAMERA_SIZE);
			// Caching the base colour lets Show and Hide keep its rgb while tweening alpha to 1 or
			// 0.
			instance.myColor = go.renderer.material.GetColor("_Color");
			
			instance.isShowing = true;

		}
		
		return instance;
	}
	
	public void Show(float _time = 0.25f, float _delay = 0)
	{
		if (isShowing)
			return;
		
		isShowing = true;
		
		// Killing tweens on the material first stops a running Hide fade, so its onComplete can't
		// disable the renderer after this fade-in.
		Go.killAllTweensWithTarget( gameObject.renderer.material);
		gameObject.renderer.enabled = true;
		
		
		Go.to( gameObject.renderer.material, _time, new GoTweenConfig()
		            .colorProp( "color", new Color(myColor.r, myColor.g, myColor.b, 1), false)
		            .setDelay(_delay)
		            );
	}
	
	/// <summary>
	/// Unlike Show, ignores isShowing; like it, cancels any running Hide tween first, so a pending
	/// fade-out cannot disable the renderer afterwards.
	/// </summary>
	public void ForceShow(float _time = 0.25f, float _delay = 0)
	{
		Debug.Log("force");
		isShowing = true;

		Go.killAllTweensWithTarget( gameObject.renderer.material);		
		
		gameObject.renderer.enabled = true;
		
		
		Go.to( gameObject.renderer.material, _time, new GoTweenConfig()
		            .colorProp( "color", new Color(myColor.r, myColor.g, myColor.b, 1), false)
		            );
	}

	
	public void Hide(float _time = 0.1f, float _delay = 0)
	{
		if (!isShowing)
			return;
		
		isShowing = false;
		
		
		// The renderer stays enabled during the fade-out and is switched off only when the tween
		// completes.
		Go.to( gameObject.renderer.material, _time, new GoTweenConfig()
		            .colorProp( "color", new Color(myColor.r, myColor.g, myColor.b, 0), false)
		            .setDelay(_delay)
		            .onComplete( c => {
			                gameObject.renderer.enabled = false;
			            })
		            );
	}


}
