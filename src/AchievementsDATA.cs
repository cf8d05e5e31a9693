using System.Collections.Generic;

/// <summary>
/// Achievement data: the perfect-run streaks (levels cleared with one stroke each, in a row) that
/// earn an achievement, and how far each achievement is done in percent.
/// </summary>
public static class AchievementsDATA {

	/// <summary>
	/// Streak length to achievement id, shortest first.
	/// </summary>
	public static Dictionary<int, string> perfectLineDefs = new Dictionary<int, string> {
		{ 3, "perfect_3" },
		{ 5, "perfect_5" },
		{ 10, "perfect_10" },
	};

	/// <summary>
	/// Achievement id to percent done.
	/// </summary>
	public static Dictionary<string, double> achievements = new Dictionary<string, double> {
		{ "perfect_3", 0 },
		{ "perfect_5", 0 },
		{ "perfect_10", 0 },
	};
}
