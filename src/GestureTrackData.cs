/*
 * One recorded gesture: its duration, points, level and a good flag, with the time formatted as
 * minutes and seconds (125.7 gives 2:05).
 */
using UnityEngine;

public class GestureTrackData {
	
	public float time;
	public Vector2[] points;
	public int level;
	public bool isGood;
	
	public string GetTimeAsString(){
		
		int minutes = Mathf.FloorToInt(time / 60f);
 		int seconds = Mathf.FloorToInt(time - minutes * 60);
 		string niceTime = string.Format("{0:0}:{1:00}", minutes, seconds);
		return niceTime;
	}
	
}
