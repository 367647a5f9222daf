/*
 * Maps each Achievement value to its ids on two platforms. AchievementData pairs a Google Play
 * Games id with a Game Center id. AchievementMapping is a dictionary that fills itself with five
 * entries in its constructor, so a new instance is ready for lookups as soon as it exists.
 */
using UnityEngine;
using System.Collections.Generic;

public struct AchievementData
{
    public readonly string GooglePlayGamesId;
    public readonly string GameCenterId;

    public AchievementData(string googlePlayGamesId, string gameCenterId)
    {
        GooglePlayGamesId = googlePlayGamesId;
        GameCenterId = gameCenterId;
    }
}

public class AchievementMapping : Dictionary<Achievement, AchievementData>
{
    public AchievementMapping ()
    {
        AddMapping( Achievement.AllLevels3StarsWorld1,
                    "GPGS_ACHIEVEMENT_ID_1",
                    string.Empty);
        AddMapping( Achievement.AllLevels3StarsWorld2,
                    "GPGS_ACHIEVEMENT_ID_2",
                    string.Empty);
        AddMapping( Achievement.AllLevels3StarsWorld3,
                    "GPGS_ACHIEVEMENT_ID_3",
                    string.Empty);
        AddMapping( Achievement.BeatBoss1, 
                    "GPGS_ACHIEVEMENT_ID_4",
                    string.Empty);
        AddMapping( Achievement.BeatBoss2, 
                    "GPGS_ACHIEVEMENT_ID_5",
                    string.Empty);
    }

    /// <summary>
    /// Uses the indexer rather than Add, so mapping the same achievement twice keeps the last pair
    /// instead of throwing.
    /// </summary>
    void AddMapping(Achievement achievement, string gpgsId, string gameCenterId)
    {
        this[achievement] = new AchievementData(gpgsId, gameCenterId);
    }
}
