/*
 * Animates a level change from one number to the next with two GUITexts. The previous number fades
 * to faint and slides down, then vanishes, while the next number fades in and slides into place.
 * The object is a lazily created singleton from the retina or normal prefab and is kept across
 * scene loads. Each Show reschedules Hide for 1.2 s later, and Hide fades the next number out and
 * deactivates the object.
 */
using UnityEngine;

public class ShowNextLevelNumberMain : MonoBehaviour {

	public static ShowNextLevelNumberMain instance;
	
	private GUIText prevNumberText;
	private GUIText nextNumberText;
	
	private GUIText[] numberTexts;
	private bool showing;
	
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this.gameObject);
		showing = false;

	}
	
	public static ShowNextLevelNumberMain Instance () {
		// The object is created only on the first call, and later calls reuse it.
		if (instance == null) {
			
			GameObject go;
			if (SingletonMB<ScreenHelper>.Instance.isRetina) {
				 go = Instantiate(Resources.Load("ShowNextLevelNumber2x", typeof(GameObject))) as GameObject;
			} else {
				go = Instantiate(Resources.Load("ShowNextLevelNumber", typeof(GameObject))) as GameObject;
			}
			instance = go.GetComponent<ShowNextLevelNumberMain>();
			
			go.transform.position = new Vector3(0, 0, 0);

			instance.numberTexts = instance.GetComponentsInChildren<GUIText>();
			// This relies on child order: the first GUIText found is the previous number and the
			// second is the next, so the prefab needs at least two.
			instance.prevNumberText = instance.numberTexts[0];
			instance.nextNumberText = instance.numberTexts[1];
			
			instance.prevNumberText.material.color = new Color(0, 0, 0, 0);
			instance.nextNumberText.material.color = new Color(0, 0, 0, 0);
			
		}
		
		return instance;
	}

	
	public void Show(int fromNumber, int toNumber)
	{
		prevNumberText.text = fromNumber.ToString();
		nextNumberText.text = toNumber.ToString();
		// The animation starts only when not showing. While showing, repeated calls only replace
		// both texts.
		if (!showing) {
			Go.killAllTweensWithTarget(prevNumberText.material);
			Go.killAllTweensWithTarget(nextNumberText.material);
			
			// GUIText positions are in viewport units from 0 to 1. The previous number starts at y
			// 0.525 and slides to 0.42 over 0.2 s, fading to 0.15 alpha.
			prevNumberText.gameObject.transform.position = new Vector3(0.5f, 0.525f, 0);
			Go.to( prevNumberText.material, 0.05f, new GoTweenConfig()
			            .colorProp( "color", new Color(0,0,0,0.15f), false)
			            );
			Go.to( prevNumberText.gameObject.transform, 0.2f, new GoTweenConfig()
			            .setEaseType(GoEaseType.Linear)
			            .position( new Vector3(0.5f, 0.42f, 0), false))
			            ;
			
			
			nextNumberText.material.color = new Color(0,0,0,0);
			// The next number starts above its target at y 0.6. After a 0.1 s delay it eases down
			// to 0.55 over 0.75 s while fading in over 0.85 s.
			nextNumberText.gameObject.transform.position = new Vector3(0.5f, 0.6f, 0);
			Go.to( nextNumberText.material, 0.85f, new GoTweenConfig()
			            .setEaseType(GoEaseType.QuartOut)
			            .colorProp( "color", new Color(0,0,0,1), false)
			            );
			Go.to( nextNumberText.gameObject.transform, 0.75f, new GoTweenConfig()
			            .setDelay(0.1f)
			            .setEaseType(GoEaseType.QuartOut)
			            .position( new Vector3(0.5f, 0.55f, 0), false))
			            ;
		}
		showing = true;
		// Both timers are scheduled on every call, so repeated calls stack extra fades; a pending
		// Hide is moved to 1.2 s after the latest call.
		Invoke ("ChangeNumber", 0.05f);
		CancelInvoke("Hide");
		Invoke("Hide", 1.2f);
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Runs 0.05 s after Show and fades the previous number fully out over 0.1 s, so it is visible
	/// only briefly.
	/// </summary>
	void ChangeNumber() {
		Go.to( prevNumberText.material, 0.1f, new GoTweenConfig()
		            .colorProp( "color", new Color(0,0,0,0), false)
		            );
	}
	
	public void Hide() 
	{
		Go.to( nextNumberText.material, 0.2f, new GoTweenConfig()
		            .colorProp( "color", new Color(0,0,0,0), false) .setDelay(0.02f)
		            .onComplete(f => {
			    // The whole object is deactivated once the fade ends, and Show reactivates it.
			    gameObject.SetActive(false);
			}));
		// showing clears at once, so a Show during this fade kills the tween on nextNumberText and
		// restarts the animation before the deactivation can run.
		showing = false;
	}
}
