using System;
using System.Diagnostics;
using UnityEngine;

/// <summary>
/// Replaces UnityEngine.Debug for project code that does not qualify the name; every call is a
/// no-op when isDebugBuild is false.
/// </summary>
public static class Debug
{
	public static bool isDebugBuild = true;	//Should be true when not building the final release game.
	
	private static string hr = "\n\n-------------------------------------------------------------------------------";
	
	//Contains the same functionality as the default Log except it is removed when isDebugBuild is false.
	public static void Log(object message){
		if(isDebugBuild){
			
			// Only this overload appends a separator line to the message.
			UnityEngine.Debug.Log(message + hr);
		}
	}
	
	//Contains the same functionality as the default Log except it is removed when isDebugBuild is false.
	public static void Log(object message, UnityEngine.Object context){
		if(isDebugBuild)
			UnityEngine.Debug.Log(message, context);
	}
	
	//Contains the same functionality as the default LogError except it is removed when isDebugBuild is false.
	public static void LogError(object message){
		if(isDebugBuild)
			UnityEngine.Debug.LogError(message);
	}
	
	//Contains the same functionality as the default LogError except it is removed when isDebugBuild is false.
	public static void LogError(object message, UnityEngine.Object context){
		if(isDebugBuild)
			UnityEngine.Debug.LogError(message, context);
	}
	
	//Contains the same functionality as the default LogWarning except it is removed when isDebugBuild is false.
	public static void LogWarning(object message){
		if(isDebugBuild)
			UnityEngine.Debug.LogWarning(message.ToString());
	}
	
	//Contains the same functionality as the default LogWarning except it is removed when isDebugBuild is false.
	public static void LogWarning(object message, UnityEngine.Object context){
		if(isDebugBuild)
			UnityEngine.Debug.LogWarning(message.ToString(), context);
	}
	
	//Contains the same functionality as the default Break except it is removed when isDebugBuild is false.
	public static void Break() {
		if (isDebugBuild)
			UnityEngine.Debug.Break ();

	}
}
