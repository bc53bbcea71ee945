using UnityEngine;

/// <summary>
/// The game's own achievements; their progress is kept in PlayerPrefs.
/// </summary>
public class InGameAchievementManager : Singleton<InGameAchievementManager>
{
	public static void ReportAchievement(string id, int progress)
	{
		PlayerPrefs.SetInt("Achievement." + id, PlayerPrefs.GetInt("Achievement." + id) + progress);
		PlayerPrefs.Save();
	}
}
