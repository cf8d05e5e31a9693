/*
 * Hidden debug panel for replaying recorded gestures. Seven touches or holding T makes it visible
 * through the static isVisible flag, which GestureTrackerMain also reads. Its buttons call
 * GestureTrackerMain's static loaders and drawers and show the returned status text below them.
 */
using UnityEngine;

public class GestureTrackerGUI : MonoBehaviour {
	
	public static bool isVisible = false;
	
	
	public bool isGuiVisible = false;
	
	public string textToShow1;
	
	private Vector2 buttonSize;
	
	
	int deleteAllPressCounter = 0;
	
	void Start () {
		
		textToShow1 = "...";
		
		// Placed above the main camera at height 5, the same height DrawGesture uses for line
		// points.
		transform.position = new Vector3(Camera.main.transform.position.x, 5, Camera.main.transform.position.z);
		buttonSize = new Vector2(120, 40);
		
		// Wider screens get buttons twice as large; the button positions below are multiples of
		// buttonSize plus 10-pixel gaps.
		if(Screen.width > 1024){
			buttonSize *= 2f;
		}
		
	}
	
	
	
	void Update () {
		
		// Shows the panel once; Init resets the drawn-gesture index only when isVisible is already
		// true, so the flag is set first.
		if(Input.touchCount == 7 && !isVisible){
			isVisible = true;
			GestureTrackerMain.Init();
		}
		
		if(Input.GetKey(KeyCode.T) && !isVisible){
			isVisible = true;
			GestureTrackerMain.Init();
		}
		
	}
	
	void OnGUI () {
		if(!isVisible){
			return;	
		}
		
		GUI.color = Color.black;
		
		if(GUI.Button(new Rect(10,10,  buttonSize.x, buttonSize.y), "Load Next List")){
			textToShow1 = GestureTrackerMain.LoadNextList();
			
		}
		
		if(GUI.Button(new Rect(buttonSize.x+20,10,  buttonSize.x, buttonSize.y), "G. Count For Level")){
			textToShow1 = "Gesture Count: " + GestureTrackerMain.GetGestureCountForLevel();
		}
		
		if(GUI.Button(new Rect(10,buttonSize.y+20,  buttonSize.x, buttonSize.y), "DrawNext")){
			textToShow1 = GestureTrackerMain.DrawNext();
		}
		
		if(GUI.Button(new Rect(buttonSize.x*2+30,buttonSize.y+20,  buttonSize.x, buttonSize.y), "NextGood")){
			textToShow1 = GestureTrackerMain.DrawNextGood();
		}
		
		
		if(GUI.Button(new Rect(buttonSize.x+20,buttonSize.y+20,  buttonSize.x, buttonSize.y), "DrawPrevious")){
			textToShow1 = GestureTrackerMain.DrawNext(true);
		}
		
		if(GUI.Button(new Rect(buttonSize.x*3+40,buttonSize.y+20,  buttonSize.x, buttonSize.y), "Save")){
			GestureTrackerMain.SaveGestureList();
			// Init after saving hides the line renderer and restarts drawing from the first
			// gesture.
			GestureTrackerMain.Init();
		}
		
		if(GUI.Button(new Rect(buttonSize.x*3+40,10,  buttonSize.x, buttonSize.y), "Hide GUI")){
			isVisible = false;
		}
			
		// The counter resets only after a wipe, so any three presses across the session clear all
		// PlayerPrefs.
		if(GUI.Button(new Rect(buttonSize.x*5+60,10,  buttonSize.x, buttonSize.y), "DeleteAll (press 3x)")){
			deleteAllPressCounter++;
			if(deleteAllPressCounter >= 3){
				deleteAllPressCounter = 0;
				PlayerPrefs.DeleteAll();
			}
		}
		
		
		GUI.Label(new Rect(10,200,  2000, 60), textToShow1);
	}
	
	
}
