/*
 * Holds device-only player data serialized with Newtonsoft.Json, kept apart from the server-side
 * state. It covers sound settings, last-played level and funnel progress, streaks, lives and
 * refill timers, per-world progress, tutorial flags, notification permission requests and daily
 * spin bookkeeping. FORMATVERSION is the value LocalPlayerStateMigration compares stored data
 * against.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class LocalPlayerState : IPartialPlayerState
{
    /// <summary>
    /// Raising this makes LocalPlayerStateMigration reject nothing below it, so any new format step
    /// must be added to that migration as well.
    /// </summary>
    [JsonIgnore]public const int FORMATVERSION = 1;

    //local data that is not part of server side state
    public int localValidatedEconomyVersion = 0;
    /// <summary>
    /// Keyed by a string. The collections start empty, so a fresh state serializes with empty
    /// containers rather than nulls.
    /// </summary>
    public Dictionary<string , LevelStreak> levelStreak = new Dictionary<string , LevelStreak>();

    public bool soundEffectsEnabled = true;
    public bool musicEnabled = true;

    public string currentWorld;
    public uint lastFunnelStep = 0;
    public int currentFunnelLevelNumber = 0;
    public string lastPlayedLevelId;
    public string lastPlayedLevelInternal;
    public string lastWonLevelId;
    public ObjectiveType lastPlayedObjective;

    public int winStreak;
    public int failStreak;
    public int lives;

    public DateTime nextLiveRefillTime;

    public DateTime unlimitedLivesEndTime;

    public Dictionary<string, WorldProgress> worldProgresses = new Dictionary<string, WorldProgress>();

    public bool configTampered = false;
    public List<string> shownUpgradeHabitatTutorial = new List<string>();
    public List<ResourceType> showTutorialForFirstResource = new List<ResourceType>();
    public Dictionary<CompanionType, bool> companionAttackExplained = new Dictionary<CompanionType, bool>();

    //Notifications
    public int requestedPermissionForLocalNotifications;

    //daily spin
    public DateTime nextDailySpinAt;
    public DateTime lastDailySpinAt;
    public int dailySpinAmountTotal;
}
