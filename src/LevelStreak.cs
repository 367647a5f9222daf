/*
 * Keeps per-key tallies of lost, early-quit and quit rounds, with an extension that adds to them.
 */
using System.Collections.Generic;

public class LevelStreak
{
    public int earlyQuit;
    public int quit;
    public int lost;
}

public static class LevelStreakExtension
{
    public static void Accumulate(this Dictionary<string, LevelStreak> dict, string key, int lost, int earlyQuit, int quit)
    {
        LevelStreak streak = null;
        // A missing key gets a zeroed entry stored before the deltas are added.
        if (!dict.ContainsKey(key))
        {
            LevelStreak newStreak = new LevelStreak();
            dict[key] = newStreak;
            streak = newStreak;
        }
        else
        {
            streak = dict[key];
        }

        streak.earlyQuit += earlyQuit;
        streak.quit += quit;
        streak.lost += lost;
    }
}
