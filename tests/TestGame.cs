using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Starts the game as the start program does, with the log kept and the game's statics as on a new launch.
public static class TestGame
{
	public static List<string> log = new List<string>();

	public static void Start (int width = 1024, int height = 768)
	{
		log = new List<string>();
		Host.log = log.Add;
		LevelDATA.currentLevel = 0;
		foreach (string id in AchievementsDATA.achievements.Keys.ToList())
			AchievementsDATA.achievements[id] = 0;
		GestureTrackerMain.isTracking = false;
		GestureTrackerMain.singleInstance = null;
		GestureTrackerMain.gesturesToSave = null;
		GestureTrackerMain.gListAll = GestureTrackerMain.gListLevel = null;
		GestureTrackerMain.lastDrawGestureNr = GestureTrackerMain.lookingAtGestureListNr = -1;
		GestureTrackerGUI.isVisible = false;
		DeleteProgressGUI.isVisible = false;
		Play.Start(width, height);
	}

	// Runs the start program's commands, one a line.
	public static void Do (string commands)
	{
		foreach (string line in commands.Split('\n'))
			Play.Command(line);
	}

	public static bool Logged (string text)
	{
		return log.Any(l => l.Contains(text));
	}

	public static T Find<T> () where T : Object
	{
		return (T)Object.FindObjectOfType(typeof(T));
	}

	// A tap held three frames, so it ends after the drop's one-frame wait.
	public static void Tap (int x, int y)
	{
		Do("down " + x + " " + y + "\nframes 1\nup");
	}

	public static T[] All<T> () where T : Object
	{
		return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	// The engine logs a script's exception and goes on: none may show.
	public static void NoExceptions ()
	{
		Assert.DoesNotContain(log, l => l.Contains("Exception"));
	}
}
