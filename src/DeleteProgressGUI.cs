/*
 * Provides a hidden debug overlay that survives scene loads and wipes all PlayerPrefs when it
 * starts. Once a touch gesture sequence or the T key reveals it, it draws buttons that write a
 * level value or delete saved progress.
 */
using UnityEngine;

public class DeleteProgressGUI : MonoBehaviour {
	
	//--VARS ------------------------------
	public string textToShow1;
	public static bool isVisible = false;	
	private Vector2 buttonSize;
	private int keyToUnlock;
	private int deleteAllPressCounter;
	//--------------------------------------------------
	
	//--INTERNAL FUNCTIONS----------------
	void Start () {
		PlayerPrefs.DeleteAll();//delete all when...
		// don't destroy on loading new level:
		DontDestroyOnLoad(this.gameObject);
		keyToUnlock = 0;
		textToShow1 = "...";
		buttonSize = new Vector2(120,40);		
		// Buttons grow from 120x40 to 240x80 on screens wider than 1024 pixels.
		if(Screen.width>1024){
			buttonSize*=2;
		}
	}
	
	void Update () {
		// The unlock sequence is 5, then 8, then 4 simultaneous touches; seeing 5 touches again at
		// any point restarts it at step 1.
		if(Input.touchCount==5){//5 fingers
			keyToUnlock=1;
		}
		if(Input.touchCount==8 && keyToUnlock==1){//8 fingers
			keyToUnlock++;
		}
		if(Input.touchCount==4 && keyToUnlock==2){//4 fingers
			keyToUnlock=0;
			if(!isVisible){
				isVisible=true;
			}
		}
		if(Input.GetKey(KeyCode.T)&&!DeleteProgressGUI.isVisible){//press T to show
			DeleteProgressGUI.isVisible=true;
		}
	}
	
	void OnGUI(){
		if(!isVisible){
			return;
		}	
		GUI.color=Color.black;
		if (GUI.Button (new Rect (buttonSize.x+10, 10, buttonSize.x,buttonSize.y), "Unlock 59")) {
			PlayerPrefs.SetInt("level",58);
			PlayerPrefs.Save();
			textToShow1 = "58 Unlocked!";
		}
		
		if (GUI.Button (new Rect (buttonSize.x*2+40, 10, buttonSize.x,buttonSize.y), "Unlock 25")) {
			PlayerPrefs.SetInt("level",25);
			PlayerPrefs.Save();
			textToShow1 = "25 Unlocked!";
		}
		if (GUI.Button (new Rect (buttonSize.x*3+60, 10, buttonSize.x,buttonSize.y), "DeleteAll (press 3x)")) {
			++deleteAllPressCounter;
			// The counter is never cleared, so the third press and every press after it delete all
			// prefs.
			if(deleteAllPressCounter>=3){
		    	PlayerPrefs.DeleteAll();
		    	textToShow1 = "Progress deleted!";
			}
		}
		GUI.Label(new Rect (10, 200,2000,60), textToShow1);        
	}
}
