// Stand-in for the iOS Game Center plug-in (sign-in and achievements): the local player is always
// signed in; a reported achievement is kept in AchievementsDATA.achievements and printed, and
// showing Game Center is printed.
using UnityEngine;

public class IOSGameCenterManager : SingletonMB<IOSGameCenterManager>
{
	public static bool useSocial = true;

	public bool IsAuthenticated ()
	{
		return true;
	}

	public void ReportAchievement (string id, double percent)
	{
		AchievementsDATA.achievements[id] = percent;
		Debug.Log("Game Center achievement " + id + ": " + percent + "%");
	}

	public void ShowGameCenter ()
	{
		Debug.Log("Game Center shown");
	}
}
