/*
 * Holds the process-wide ITracker, falling back to a NullTracker when none is set, and converts
 * level ids to integers for tracking.
 */
using NLog;
using System.Text.RegularExpressions;

public static class Tracker
{
    #region creating then migrating to new pattern
    static ITracker _tracker;
    public static ITracker instance
    {
        get
        {
            // Created lazily, so instance never returns null; Initialize(null) makes the next
            // access fall back to a fresh NullTracker.
            if (_tracker == null)
            {
                _tracker = new NullTracker();
            }
            return _tracker;
        }
    }

    public static void Initialize(ITracker tracker)
    {
        _tracker = tracker;
    }
    #endregion

    public static int LevelIdToInteger(string levelIdString)
    {
        // Empty ids map to -1 before the regex runs.
        if (levelIdString.IsNullOrEmpty())
        {
            return -1;
        }
        // For w2_15b the groups are 2, 15 and b, giving 2*100000 + 15*10 + 1 = 200151; an id that
        // doesn't match gives empty groups and so 9.
        var levelRegex = new Regex(@"w(\d+)_(\d+)(\w)");
        var match = levelRegex.Match(levelIdString);
        var world = match.Groups[1].Value;
        var level = match.Groups[2].Value;
        var stage = match.Groups[3].Value;

        var w = world == string.Empty ? 0 : int.Parse(world);
        var l = level == string.Empty ? 0 : int.Parse(level);

        return w * 100000 + l * 10 + NumberForStage(stage);
    }


    static int NumberForStage(string stageString)
    {
        switch (stageString)
        {
            case "a": return 0;
            case "b": return 1;
            case "c": return 2;
            // Letters other than a, b or c, and an empty stage, map to 9.
            default: return 9;
        }
    }

    public static class HCI
    {
        public const string SKIP_TIMER = "skip_timer";
        public const string UNLOCK = "unlock";
        public const string BRIDGE = "bridge";
        public const string COMPANION = "companion";
        public const string HABITAT = "habitat";
        public const string BUY_LIVES = "lives+";
        public const string EXTRA_MOVES = "extra_moves";
        public const string EXTRA_COINS = "extra_coins";
        public const string EXIT_NODE = "exit_node";
    }

    public enum HCT
    {
		None,
		ExtraMoves,
        Lives,
        SkipTimer,
        Boost,
        Upgrade,
        Unlock,
		ExtraCoins,
        PostBoost
	}
}
