/*
 * Counts consecutive levels finished with exactly one gesture and reports a Game Center
 * achievement when that streak equals a key of perfectLineDefs. Init turns tracking on and
 * re-reports earlier achievements in the list that are not yet complete. SubmitGesture counts
 * gestures during a level. Each level load scores the previous level and clears the count. The
 * object survives scene loads, so the streak carries over between levels.
 */
using UnityEngine;
using System;

public class PerfectRunTracker: SingletonMB<PerfectRunTracker> {
	
	public int perfectLevelsCount;
	
	private int receivedGesturesCount;
	
	private bool isTracking; 
	
	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad(this.gameObject);
	
	}
	
	
	
	public void Init()
	{
		Debug.Log("PerfectRunTracker.Instance.Inic() call");
		isTracking = true;
		ReportMissedPerfectAchievements();
	}
	
	void OnLevelWasLoaded(int level)
	{
		if(!isTracking)
			return;
		
		// Only exactly one gesture extends the streak; zero or several reset it. For example,
		// per-level counts 1, 1, 2 give streaks 1, 2, 0.
		if(receivedGesturesCount == 1)
			perfectLevelsCount++;
		else
			perfectLevelsCount = 0;
		
		CheckForAchievement();
		
		// Cleared after scoring so the next level starts counting from zero.
		receivedGesturesCount = 0;
	}
	
	private void CheckForAchievement()
	{
		Debug.Log("PERFECT COUNT: " + perfectLevelsCount);
		if(AchievementsDATA.perfectLineDefs.ContainsKey(perfectLevelsCount))
		{
			
			IOSGameCenterManager.Instance.ReportAchievement(AchievementsDATA.perfectLineDefs[perfectLevelsCount],100);
		}
	}
	
	
	public void ReportMissedPerfectAchievements()
	{
		if(!IOSGameCenterManager.Instance.IsAuthenticated())
		{
			Debug.Log("GameCenter not authenticated!");
			return;
		}
		string[] res = new string[AchievementsDATA.perfectLineDefs.Count];
		AchievementsDATA.perfectLineDefs.Values.CopyTo(res,0);
		// Walks the values from last to first to find the last one already at 100; if none is, i
		// ends at -1 and nothing is reported.
		int i=res.Length-1;
		for(;i>=0;i--)
		{
			if(AchievementsDATA.achievements[res[i]]==100d)
				break;
		}
		
		// Reports each earlier value not yet at 100.
		for(int j=0;j<i;j++)
		{
			if(AchievementsDATA.achievements[res[j]]!=100d)
				IOSGameCenterManager.Instance.ReportAchievement(res[j],100);
		}
	}
	
	
	public void SubmitGesture()
	{
		if(!isTracking)
			return;
		
		receivedGesturesCount++;
	}
	
	public void ResetTracking()
	{
		perfectLevelsCount = 0;
		receivedGesturesCount = 0;
	}
	
}
