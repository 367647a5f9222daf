/*
 * Reports an achievement as fully complete (progress 100) through Unity's Social API. The Google
 * Play Games id comes from a mapping the static constructor builds once; an achievement missing
 * from the mapping is logged as an error and skipped.
 */
using UnityEngine;

public static class AchievementService 
{
    private static AchievementMapping _achievementMapping;

    static AchievementService()
    {
        _achievementMapping = new AchievementMapping();
    }

    public static void UnlockAchievement(Achievement achievement)
    {
        if (!_achievementMapping.ContainsKey(achievement))
        {
            NLog.Log.Error("Achievement not configured: " + achievement);
            return;
        }
		    UnityEngine.Social.ReportProgress(_achievementMapping[achievement].GooglePlayGamesId, 100f, null);
    }
}
