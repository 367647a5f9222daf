/*
 * Presents one set of properties over two separately stored state objects and forwards every get
 * and set to one of them. Properties backed by LocalPlayerState are saved only to the local
 * bucket. Those backed by SynchronizedPlayerState are the ones PlayerStateService also pushes to
 * the remote key-value store. Getters return the stored reference itself, so changing a returned
 * list, array or dictionary changes persisted state without any setter being called. Neither part
 * is checked for null, and a null part makes every property it backs throw NullReferenceException.
 */
using System;
using System.Collections.Generic;

public class PlayerState
{
    private readonly LocalPlayerState _localPlayerState;
    private readonly SynchronizedPlayerState _synchronizedPlayerState;

    public PlayerState(LocalPlayerState localPlayerState, SynchronizedPlayerState synchronizedPlayerState)
    {
        // The two parts are kept as given and used by reference. PlayerStateService builds them
        // from separate buckets and saves them separately.
        _localPlayerState = localPlayerState;
        _synchronizedPlayerState = synchronizedPlayerState;
    }

    /// <summary>
    /// PlayerStateService uses this to serialize the local part on its own.
    /// </summary>
    public LocalPlayerState GetLocalPlayerState()
    {
        return _localPlayerState;
    }

    /// <summary>
    /// PlayerStateService uses this both for saving and for the network sync of this part.
    /// </summary>
    public SynchronizedPlayerState GetSyncedPlayerState()
    {
        return _synchronizedPlayerState;
    }

    /// <summary>
    /// Holds the local copy of the validated economy version. Its synchronized counterpart,
    /// synchronizedValidatedEconomyVersion, is further down, and the two are stored independently.
    /// </summary>
    public int localValidatedEconomyVersion
    {
        set { _localPlayerState.localValidatedEconomyVersion = value; }
        get { return _localPlayerState.localValidatedEconomyVersion; }
    }

    public string currentWorld
    {
        set
        {
            _localPlayerState.currentWorld = value;
        }
        get { return _localPlayerState.currentWorld; }
    }

    /// <summary>
    /// Stored as unsigned, so negative values cannot be assigned.
    /// </summary>
    public uint lastFunnelStep
    {
        set { _localPlayerState.lastFunnelStep = value; }
        get { return _localPlayerState.lastFunnelStep; }
    }

    public string lastPlayedLevelId
    {
        set
        {
            _localPlayerState.lastPlayedLevelId = value;
        }
        get { return _localPlayerState.lastPlayedLevelId; }
    }

    /// <summary>
    /// Forwards to a field named configTampered, which is the name used when the local part is
    /// serialized.
    /// </summary>
    public bool isConfigTampered
    {
        set
        {
            _localPlayerState.configTampered = value;
        }
        get { return _localPlayerState.configTampered; }
    }

    public string lastPlayedLevelInternal
    {
        set
        {
            _localPlayerState.lastPlayedLevelInternal = value;
        }
        get { return _localPlayerState.lastPlayedLevelInternal; }
    }

    public string lastWonLevelId
    {
        set
        {
            _localPlayerState.lastWonLevelId = value;
        }
        get { return _localPlayerState.lastWonLevelId; }
    }

    public ObjectiveType lastPlayedObjective
    {
        set
        {
            _localPlayerState.lastPlayedObjective = value;
        }
        get { return _localPlayerState.lastPlayedObjective; }
    }

    /// <summary>
    /// winStreak and failStreak are plain stored counters; nothing here adjusts one when the other
    /// changes.
    /// </summary>
    public int winStreak
    {
        set
        {
            _localPlayerState.winStreak = value;
        }
        get { return _localPlayerState.winStreak; }
    }

    public int failStreak
    {
        set
        {
            _localPlayerState.failStreak = value;
        }
        get { return _localPlayerState.failStreak; }
    }

    /// <summary>
    /// Holds the dictionary that LevelStreakExtension.Accumulate adds to. Assigning here replaces
    /// the whole map.
    /// </summary>
    public Dictionary<String, LevelStreak> levelStreak
    {
        set
        {
            _localPlayerState.levelStreak = value;
        }
        get { return _localPlayerState.levelStreak; }
    }

    /// <summary>
    /// Current lives are local, while maxLives below belongs to the synchronized part, so the two
    /// are saved to different buckets.
    /// </summary>
    public int lives
    {
        set
        {
            _localPlayerState.lives = value;
        }
        get { return _localPlayerState.lives; }
    }

    /// <summary>
    /// DateTime values are stored as given, with no conversion of their kind.
    /// </summary>
    public DateTime nextLiveRefillTime
    {
        set
        {
            _localPlayerState.nextLiveRefillTime = value;
        }
        get { return _localPlayerState.nextLiveRefillTime; }
    }

    public DateTime unlimitedLivesEndTime
    {
        set
        {
            _localPlayerState.unlimitedLivesEndTime = value;
        }
        get { return _localPlayerState.unlimitedLivesEndTime; }
    }

    public bool soundEffectsEnabled
    {
        set
        {
            _localPlayerState.soundEffectsEnabled = value;
        }
        get { return _localPlayerState.soundEffectsEnabled; }
    }

    public bool musicEnabled
    {
        set
        {
            _localPlayerState.musicEnabled = value;
        }
        get { return _localPlayerState.musicEnabled; }
    }

    /// <summary>
    /// This is an int rather than a bool, so it can hold more than two states.
    /// </summary>
    public int requestedPermissionForLocalNotifications
    {
        set
        {
            _localPlayerState.requestedPermissionForLocalNotifications = value;
        }
        get { return _localPlayerState.requestedPermissionForLocalNotifications; }
    }

    public int currentFunnelLevelNumber
    {
        set
        {
            _localPlayerState.currentFunnelLevelNumber = value;
        }
        get { return _localPlayerState.currentFunnelLevelNumber; }
    }

    /// <summary>
    /// Per-world progress is local, whereas the aggregate resources and companions further down
    /// belong to the synchronized part.
    /// </summary>
    public Dictionary<string, WorldProgress> worldProgresses
    {
        set
        {
            _localPlayerState.worldProgresses = value;
        }
        get { return _localPlayerState.worldProgresses; }
    }

    public DateTime nextDailySpinAt
    {
        set
        {
            _localPlayerState.nextDailySpinAt = value;
        }
        get { return _localPlayerState.nextDailySpinAt; }
    }

    public List<string> shownUpgradeHabitatTutorial
    {
        set
        {
            _localPlayerState.shownUpgradeHabitatTutorial = value;
        }
        get { return _localPlayerState.shownUpgradeHabitatTutorial; }
    }

    public List<ResourceType> showTutorialForFirstResource
    {
        set
        {
            _localPlayerState.showTutorialForFirstResource = value;
        }
        get { return _localPlayerState.showTutorialForFirstResource; }
    }

    /// <summary>
    /// From here through exitNodeStates, every property forwards to the synchronized part.
    /// </summary>
    public int synchronizedValidatedEconomyVersion
    {
        set
        {
            _synchronizedPlayerState.synchronizedValidatedEconomyVersion = value;
        }
        get { return _synchronizedPlayerState.synchronizedValidatedEconomyVersion; }
    }

    public String[] finishedWorldIds
    {
        set
        {
            _synchronizedPlayerState.finishedWorldIds = value;
        }
        get { return _synchronizedPlayerState.finishedWorldIds; }
    }

    public int hardCurrencySpent
    {
        set
        {
            _synchronizedPlayerState.hardCurrencySpent = value;
        }
        get { return _synchronizedPlayerState.hardCurrencySpent; }
    }

    /// <summary>
    /// A float, so fractional cent amounts are kept as assigned.
    /// </summary>
    public float USCentsSpent
    {
        set
        {
            _synchronizedPlayerState.USCentsSpent = value;
        }
        get { return _synchronizedPlayerState.USCentsSpent; }
    }

    /// <summary>
    /// Changing this dictionary in place changes synchronized state directly. It reaches the server
    /// only on the next sync made while authenticated.
    /// </summary>
    public Dictionary<ResourceType, int> resources
    {
        set
        {
            _synchronizedPlayerState.resources = value;
        }
        get { return _synchronizedPlayerState.resources; }
    }

    /// <summary>
    /// Assigning a new array replaces the stored one, while editing an element changes the stored
    /// array in place.
    /// </summary>
    public CompanionType[] companions
    {
        set
        {
            _synchronizedPlayerState.companions = value;
        }
        get { return _synchronizedPlayerState.companions; }
    }

    public int maxLives
    {
        set
        {
            _synchronizedPlayerState.maxLives = value;
        }
        get { return _synchronizedPlayerState.maxLives; }
    }

    public float scoreBonus
    {
        set
        {
            _synchronizedPlayerState.scoreBonus = value;
        }
        get { return _synchronizedPlayerState.scoreBonus; }
    }

    public int additionalMoves
    {
        set
        {
            _synchronizedPlayerState.additionalMoves = value;
        }
        get { return _synchronizedPlayerState.additionalMoves; }
    }

    public List<Mission> crossWorldMissions
    {
        set
        {
            _synchronizedPlayerState.crossWorldMissions = value;
        }
        get { return _synchronizedPlayerState.crossWorldMissions; }
    }

    public List<string> finishedMissions
    {
        set
        {
            _synchronizedPlayerState.finishedMissions = value;
        }
        get { return _synchronizedPlayerState.finishedMissions; }
    }

    /// <summary>
    /// Node-state maps are keyed by string id. Companion, bridge and exit nodes share the
    /// TimerNodeState type but are separate maps.
    /// </summary>
    public Dictionary<string, LevelNodeState> levelNodeStates
    {
        set
        {
            _synchronizedPlayerState.levelNodeStates = value;
        }
        get { return _synchronizedPlayerState.levelNodeStates; }
    }

    public Dictionary<string, TimerNodeState> companionNodeStates
    {
        set
        {
            _synchronizedPlayerState.companionNodeStates = value;
        }
        get { return _synchronizedPlayerState.companionNodeStates; }
    }

    public Dictionary<string, HabitatNodeState> habitatNodeStates
    {
        set
        {
            _synchronizedPlayerState.habitatNodeStates = value;
        }
        get { return _synchronizedPlayerState.habitatNodeStates; }
    }

    public Dictionary<string, TimerNodeState> bridgeNodeStates
    {
        set
        {
            _synchronizedPlayerState.bridgeNodeStates = value;
        }
        get { return _synchronizedPlayerState.bridgeNodeStates; }
    }

    public Dictionary<string, TimerNodeState> exitNodeStates
    {
        set
        {
            _synchronizedPlayerState.exitNodeStates = value;
        }
        get { return _synchronizedPlayerState.exitNodeStates; }
    }

    /// <summary>
    /// Although it is listed after the synchronized properties, this one forwards to the local part
    /// and so is not part of the network sync.
    /// </summary>
    public Dictionary<CompanionType, bool> companionAttackExplained
    {
        set
        {
            _localPlayerState.companionAttackExplained = value;
        }
        get { return _localPlayerState.companionAttackExplained; }
    }
}
