/*
 * Records drawn gestures and replays them for inspection. All state lives in static fields, and
 * all work is skipped unless isTracking is true. AddGesture buffers gestures tagged with the
 * current level, and SaveGestureList appends that buffer to PlayerPrefs as a new numbered JSON
 * list on pause, on level load or on request. LoadAllGestures steps through the saved lists one at
 * a time, and the Draw methods feed the level's gestures to the LineRenderer found by the one
 * surviving instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class GestureTrackerMain : MonoBehaviour {
	
	public static bool isTracking = false;
	
	
	
	/// <summary>
	/// Starts at -1 so the first DrawNext lands on index 0.
	/// </summary>
	public static int lastDrawGestureNr = -1;
	
	/// <summary>
	/// Advanced before each load, so -1 makes the first load read list 1.
	/// </summary>
	public static int lookingAtGestureListNr = -1;
	
	public static GestureTrackerMain singleInstance;
	
	public static List<GestureTrackData> gesturesToSave;
	
	public static List<GestureTrackData> gListAll;
	public static List<GestureTrackData> gListLevel;
	
	public static LineRenderer lineRenderer;
	
	//
	// Use this for initialization
	//
	void Start () {
		if(!isTracking){
			return;	
		}
		
		
		// The first tracker keeps itself across scene loads and later copies destroy themselves,
		// so lineRenderer comes from one object.
		if(singleInstance == null){
			singleInstance = this;
			InitTracker();
			DontDestroyOnLoad(this.gameObject);
		} else {
			Debug.Log("Destroy TRACKER");
			Destroy(gameObject);
		}
		
	}
	
	
	
	
	
	void InitTracker(){
		
		if(!isTracking){
			return;	
		}
		
		// The static Draw methods and Init rely on this being set here.
		lineRenderer = gameObject.GetComponent<LineRenderer>();
	}
	
	void OnApplicationPause(bool paused){
		
		if(!isTracking){
			return;
		}
		
		Debug.Log("paused: " + paused);
		
		if(paused){
			SaveGestureList(); // save on pause
		}
		
	}
	
	
	void OnLevelWasLoaded (int level) {
		if(!isTracking){
			return;
		}
		SaveGestureList(); // save on level change
		Init();
	}
	
	
	public static void AddGesture(float _time, List<Vector2> _points){
		
		if(!isTracking){
			return;	
		}
		
		
		GestureTrackData gTrackData = new GestureTrackData();
		
		gTrackData.isGood = false;
		gTrackData.level = LevelDATA.currentLevel;
		gTrackData.points = _points.ToArray();
		gTrackData.time = _time;
		
		
		// The buffer is created on first use and persists across scenes until it is saved.
		if(gesturesToSave == null){
			gesturesToSave = new List<GestureTrackData>();	
		}
		gesturesToSave.Add(gTrackData);
		
	}
	
	public static void SaveGestureList(bool setLastGestureGood = false){
		
		if(!isTracking){
			return;	
		}
		
		// The counter is created even when there is nothing to save.
		if(!PlayerPrefs.HasKey("gestureListsCount")){
			PlayerPrefs.SetInt("gestureListsCount", 0);
		}
		if(gesturesToSave == null || gesturesToSave.Count == 0){
			return;
		}
		
		if(setLastGestureGood){
			gesturesToSave[gesturesToSave.Count-1].isGood = true;	
		}
		
		string gestureList = Serialization.UnitySerializer.JSONSerializeForDeserializeInto(gesturesToSave);
		
		// Storage layout: the count says how many lists exist, and list n sits under "gestureList"
		// + n, so with a count of 2 this writes gestureList3.
		PlayerPrefs.SetInt("gestureListsCount", PlayerPrefs.GetInt("gestureListsCount") + 1);
		string key = "gestureList"+PlayerPrefs.GetInt("gestureListsCount");
		PlayerPrefs.SetString(key, gestureList);
		
		PlayerPrefs.Save();
		
		// Cleared after saving so the same gestures are not written twice.
		gesturesToSave.Clear();
	}
	
	
	public static List<GestureTrackData> GetAllGestures(){
		if(gListAll != null){
			return gListAll;
		}
		LoadAllGestures(false);
		return gListAll;
	}
	
	public static List<GestureTrackData> GetLevelGestures(){
		if(gListLevel != null){
			return gListLevel;
		}
		LoadAllGestures(true);
		return gListLevel;
	}
	
	
	public static void LoadAllGestures(bool currentLevelOnly = true){
		if(!isTracking){
			return;	
		}
		// Loading only happens while the debug panel is shown.
		if(!GestureTrackerGUI.isVisible){
			return;
		}
		
		if(!PlayerPrefs.HasKey("gestureListsCount")){
			Debug.Log("NO GESTURE LISTS IN PlayerPrefs!");
			return;
		}
		// Both lists are rebuilt on each call, and gListAll stays empty when currentLevelOnly is
		// true.
		gListAll = new List<GestureTrackData>();
		gListLevel = new List<GestureTrackData>();
		
		List<GestureTrackData> gestureList = new List<GestureTrackData>();

		
		// Cycles through lists 1 to count: with a count of 3, list 3 is followed by list 1.
		lookingAtGestureListNr ++; // up  by 1
		if(PlayerPrefs.GetInt("gestureListsCount") < lookingAtGestureListNr || lookingAtGestureListNr < 1){ 
			// not saved yet
			lookingAtGestureListNr = 1;
		}
		
		string key = "gestureList"+lookingAtGestureListNr;
		
		
		if( PlayerPrefs.HasKey(key) ){
			string gestureListData = PlayerPrefs.GetString(key, "");
			gestureList = Serialization.UnitySerializer.JSONDeserialize<List<GestureTrackData>>(gestureListData);
			
			foreach(GestureTrackData data in gestureList){
				
				if(!currentLevelOnly){
					gListAll.Add(data);	
				}
				
				if(data.level == LevelDATA.currentLevel){
					gListLevel.Add(data);
				}
			}
			
		}
			
	}
	
	
	public static string LoadNextList(){
		LoadAllGestures(true);
		int tries = 0;
		// Tries at most count more lists to find one that holds gestures for the current level, so
		// if none do, one full cycle comes back to the start.
		while((gListLevel == null || gListLevel.Count <= 0) && tries < PlayerPrefs.GetInt("gestureListsCount")){
			LoadAllGestures(true);
			tries++;
		}
		int levelCount = gListLevel != null ? gListLevel.Count : 0;
		string retString = "Loaded GestureListNr: " + lookingAtGestureListNr + "/" + PlayerPrefs.GetInt("gestureListsCount") + " with " + levelCount + " gestures.";
		return retString;
	}
	
	public static int GetGestureCount(){
		int gestureCount = GetAllGestures().Count;
		
		return gestureCount;
		
	}
	
	public static int GetGestureCountForLevel(){
		
		if(gListLevel != null){
			return gListLevel.Count;	
		} else {
			LoadAllGestures(true);
			if(gListLevel != null){
				return gListLevel.Count;	
			}
			
		}
		return 0;
	}
	
	
	public static string DrawNext(bool drawPrevious = false){
		
		
		if(gListLevel == null || gListLevel.Count == 0){
			return "Save some gesture before drawing!";
		}
		
		if(drawPrevious){
			lastDrawGestureNr --;
		} else {
			lastDrawGestureNr ++;
		}
		
		// Wraps both ways, e.g. stepping back from 0 with five gestures goes to 4.
		if(lastDrawGestureNr >= gListLevel.Count){
			lastDrawGestureNr = 0;	
		} else if(lastDrawGestureNr < 0){
			lastDrawGestureNr = gListLevel.Count - 1;	
		}
		
		lineRenderer.enabled = true;
		
		return DrawGesture(lastDrawGestureNr );
	}
	
	public static string DrawNextGood(){
		
		if(gListLevel == null || gListLevel.Count == 0){
			return "No good gesture saved for this level!";
		}
		
		int gNum = lastDrawGestureNr;
		// Steps forward from the last drawn index, wrapping, for up to Count + 1 steps, so every
		// entry including the current one is checked. The test after the loop catches the case
		// where no good gesture was found.
		for(int i = 0; i <= gListLevel.Count; i++){
			gNum++;
			if(gNum >= gListLevel.Count){
				gNum = 0;	
			} else if(gNum < 0){
				gNum = gListLevel.Count - 1;	
			}
			
			if(gListLevel[gNum].isGood){
				//found next match;
				break;
			}
		}
		if(!gListLevel[gNum].isGood){
			return "No good gesture saved for this level!";
		}
		
		return DrawGesture(gNum );
	}
	
	public static string DrawGesture(int gIndex){
		lineRenderer.enabled = true;
		int nPoints = gListLevel[gIndex].points.Length;
		
		lineRenderer.SetVertexCount(nPoints);
		
		for(int i = 0; i < nPoints; i++){
			
			// Gesture x and y become world x and z at height 5, the plane the panel is placed on.
			Vector3 v3 = new Vector3(gListLevel[gIndex].points[i].x, 5f, gListLevel[gIndex].points[i].y);
			lineRenderer.SetPosition(i, v3);
			
		}
		lastDrawGestureNr = gIndex;
		return "Darawing Gesture Nr: " + gIndex + ". IsGood: " + gListLevel[gIndex].isGood + ". Time: " + gListLevel[gIndex].GetTimeAsString();
	}
	
	public static void Init (){
		if(!isTracking){
			return;	
		}
		
		// Hides the replay line; the index reset below only happens when the panel is visible.
		lineRenderer.enabled = false;
		if(!GestureTrackerGUI.isVisible){
			return;			
		}
		
		lastDrawGestureNr = -1;
		
	}
	

}
