/*
 * Connects the game to the tracking service and sends game events as dictionaries with short keys.
 * The constructor creates a persistent lifecycle object, sets the environment and log level,
 * creates the funnel, session and core trackers, and hooks session end before Init and the
 * parameter provider. InitMetaPoolTracker then sets up the meta and funnel trackers on the meta
 * pool. Each round, TrackStartOfRound builds a fresh CoreDataTracker on the core pool, and
 * TrackEndOfRound consumes it, tears it down and updates win, fail and per-level streaks in the
 * player state.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class SbsTracker : ITracker
{
    private CoreDataTracker _coreDataTracker;
    private IFunnelTracker _funnelTracker;
    private MetaDataTracker _metaDataTracker;

    private SessionDataTracker _sessionDataTracker;

    public SbsTracker(string hostName, TrackingConfig trackingConfig, GeneralConfig generalConfig, Dradeto.Alsanor.SDK.Logging.SeverityId logSeverity = Dradeto.Alsanor.SDK.Logging.SeverityId.Debug)
    {
        var lifecycleDispatcher = new GameObject("TrackingLifeCycleDispatcher").AddComponent<Alsanor.Tracking.TrackingLifeCycleDispatcher>();
        // The dispatcher's object persists across scene loads.
        UnityEngine.Object.DontDestroyOnLoad(lifecycleDispatcher);

        Alsanor.Tracking.Tracking.Environment = BundleInfo.trackingEnvironment;

        Dradeto.Alsanor.SDK.Logging.Log.MinSeverity = logSeverity;

        _funnelTracker = new FunnelTracker(trackingConfig.funnel_steps);

        _sessionDataTracker = new SessionDataTracker();

        // This tracker has no Setup until TrackStartOfRound replaces it with a configured one.
        _coreDataTracker = new CoreDataTracker();
        // Lets SessionDataTracker add the rounds count and duration to each session-end payload.
        Alsanor.Tracking.Tracking.onSessionEnd = obj => { _sessionDataTracker.OnSessionEnd(obj); };
        Alsanor.Tracking.Tracking.Init(hostName);
        Alsanor.Tracking.Tracking.AddParameterProvider(new DefaultTrackingParameters(Pools.meta, generalConfig));
    }

    public void InitMetaPoolTracker(Pool metaPool)
    {
        _metaDataTracker = new MetaDataTracker();
        _metaDataTracker.Setup(metaPool, this, null);

        _funnelTracker.Setup(metaPool, this);
    }
    
    public void InitRoundTrackerService(string path)
    {
        Alsanor.Tracking.Tracking.roundTracker.StartLifecycle(path);
    }

    /// <summary>
    /// Sends "hact" with the item, amount spent, call type and amount received, and adds "iid" only
    /// for a non-empty itemId. The amount spent is also added to the player's hardCurrencySpent
    /// first.
    /// </summary>
    public void TrackTransaction(string transactionItem, int amountSpent, Tracker.HCT transactionCallType, string itemId, int amountOfItem)
    {
        var hact = new Dictionary<string, object>
        {
            {"hci", transactionItem.ToString()},
            {"ams", amountSpent},
            {"hct", transactionCallType.ToString()},
            {"amb", amountOfItem}
        };
        if (!string.IsNullOrEmpty(itemId))
        {
            hact["iid"] = itemId;
        }
        Pools.meta.playerStateService.instance.GetPlayerState().hardCurrencySpent += amountSpent;
        Alsanor.Tracking.Tracking.Track("hact", hact);
    }

    public void TrackStartOfRound(Pool corePool, Pool metaPool, GameSessionComponent gameSession)
    {
        // Replaces any tracker left from an earlier round.
        _coreDataTracker = new CoreDataTracker();
        _coreDataTracker.Setup(corePool, metaPool, this, null);
        var data = new Dictionary<string, object>();
        AddObjectiveData(corePool, data);
        // The session source enum is sent as its integer value.
        data["lss"] = (int)gameSession.source;
        var nodeId = gameSession.levelNode.nodeId;
        var levelNumber = Tracker.LevelIdToInteger(nodeId);
        var state = Pools.meta.playerStateService.instance.GetPlayerState();
        // Funnel start-of-round runs before the round-start event is sent.
        _funnelTracker.StartOfRound(corePool, gameSession, state, this);
        Alsanor.Tracking.Tracking.roundTracker.TrackStartOfRound(levelNumber, nodeId, data);
    }

    public void TrackEvent(string eventName, string eventValue, string additionalParam = null)
    {
        var obj = new Dictionary<string, object>
        {
            {"en", eventName},
            {"ev", eventValue}
        };
        // "ep1" is added only for a non-empty parameter.
        if (!string.IsNullOrEmpty(additionalParam))
        {
            obj["ep1"] = additionalParam;
        }
        Alsanor.Tracking.Tracking.Track("event", obj);
    }

    public void TrackLevelFeedback(float difficulty, FeedbackPopupController.FeedbackEmotions emotion, string feedback)
    {
        Alsanor.Tracking.Tracking.Track("feedback", new Dictionary<string, object>
        {
            {"lvl", Pools.meta.playerStateService.instance.GetPlayerState().lastPlayedLevelId},
            {"dif", difficulty},
            {"emo", emotion.ToString()},
            {"fb", feedback}
        });
    }

    /// <summary>
    /// For BringDown and Collectables, mobj is the sum of the collect counts, so {a:3, b:5} gives
    /// 8. Any other objective type gives 0.
    /// </summary>
    private void AddObjectiveData(Pool corePool, Dictionary<string, object> data)
    {
        var objective_progress = 0;
        switch (corePool.level.instance.objective.type)
        {
            case ObjectiveType.BringDown:
                foreach (var pair in corePool.collectCollectables.collect)
                {
                    objective_progress += pair.Value;
                }

                break;
            case ObjectiveType.Collectables:
                foreach (var pair in corePool.collectCollectables.collect)
                {
                    objective_progress += pair.Value;
                }

                break;
        }

        data["mobj"] = objective_progress;
        data["mmove"] = GetMaxMovesOfObjective(corePool);
    }

    /// <summary>
    /// Returns the configured move limit for the two collect objective types, and -1 for any other
    /// type.
    /// </summary>
    private int GetMaxMovesOfObjective(Pool corePool)
    {
        var objective = corePool.level.instance.objective;

        switch (objective.type)
        {
            case ObjectiveType.Collectables:
                return (objective as CollectCollectablesObjective).moves;
            case ObjectiveType.BringDown:
                return (objective as BringDownCollectObjective).moves;
        }

        return -1;
    }

    public void TrackEndOfRound(GameSessionComponent gameSession)
    {
        // Nothing is sent if no round was started or the pool has lost its level. Because the
        // tracker is nulled at the end, a second call for the same round also does nothing.
        if (_coreDataTracker == null || _coreDataTracker.corePool == null ||
            !_coreDataTracker.corePool.hasLevel)
        {
            return;
        }
        
        var nodeId = gameSession.levelNode.nodeId;
        var levelNumber = Tracker.LevelIdToInteger(nodeId);
        var score = gameSession.result.score;
        var outcome = gameSession.result.outcome;
        var data = new Dictionary<string, object>();

        // Streaks are updated before the data is built, so this round's outcome is included.
        SetStreak(gameSession.result.outcome);
        AddStreakLevelSpecificData(gameSession, data);
        AddObjectiveData(_coreDataTracker.corePool, data);
        AddObjectiveResultData(gameSession, data);
        data["lss"] = (int)gameSession.source;
        _coreDataTracker.PopulateWithResult(data, outcome);
        _coreDataTracker.TearDown();
        // Until the next TrackStartOfRound, CoreData() returns null.
        _coreDataTracker = null;

        _funnelTracker.EndOfRound();
        _sessionDataTracker.EndOfRound();

        Alsanor.Tracking.Tracking.roundTracker.TrackEndOfRound(levelNumber, nodeId, score, outcome.ToSBSOutcome(), data);
    }

    public void TrackFunnel(string stepname)
    {
        _funnelTracker.TrackFunnel(stepname);
    }

    /// <summary>
    /// A win resets failStreak and raises winStreak, while OutOfMoves and QuitAfterFirstMove do the
    /// reverse. QuitBeforeFirstMove leaves both unchanged; for example, winStreak 2 followed by
    /// OutOfMoves gives failStreak 1 and winStreak 0.
    /// </summary>
    private void SetStreak(Outcome outcome)
    {
        var state = Pools.meta.playerStateService.instance.GetPlayerState();
        switch (outcome)
        {
            case Outcome.Won:
                state.failStreak = 0;
                state.winStreak += 1;
                break;
            case Outcome.QuitBeforeFirstMove:
                break;
            case Outcome.OutOfMoves:
            case Outcome.QuitAfterFirstMove:
                state.failStreak += 1;
                state.winStreak = 0;
                break;
        }
    }

    private void AddStreakLevelSpecificData(GameSessionComponent gameSession, Dictionary<string, object> result)
    {
        // Levels already won before this round add no qfwin or fwin.
        var wasAlreadyComplete = gameSession.previousLevelNodeState.current == LevelNodeState.States.Won;
        if (!wasAlreadyComplete)
        {
            var state = Pools.meta.playerStateService.instance.GetPlayerState();
            var outcome = gameSession.result.outcome;
            var level = gameSession.levelNode.levelId;

            switch (outcome)
            {
                case Outcome.Won:
                    state.levelStreak.Accumulate(level, 0, 0, 0);
                    break;
                case Outcome.OutOfMoves:
                    state.levelStreak.Accumulate(level, 1, 0, 0);
                    break;
                case Outcome.QuitBeforeFirstMove:
                    state.levelStreak.Accumulate(level, 0, 1, 0);
                    break;
                case Outcome.QuitAfterFirstMove:
                    state.levelStreak.Accumulate(level, 0, 0, 1);
                    break;
            }

            var levelStreak = state.levelStreak[level];
            // qfwin counts earlyQuit, quit and lost, while fwin leaves out earlyQuit. For example,
            // 1, 2 and 3 give qfwin 6 and fwin 5.
            result["qfwin"] = levelStreak.earlyQuit + levelStreak.quit + levelStreak.lost;
            result["fwin"] = levelStreak.quit + levelStreak.lost;

            if (outcome == Outcome.Won)
            {
                // After a win the entry is removed, so the counts cover attempts up to the first
                // win; they are already in the payload by then.
                state.levelStreak.Remove(level);
            }
        }
    }

    /// <summary>
    /// For the two collect objective types, obj is the sum of itemsCollected and move is movesMade;
    /// other types send 0 for both. The star count comes from the level's mastery for the final
    /// score.
    /// </summary>
    private void AddObjectiveResultData(GameSessionComponent gameSession, Dictionary<string, object> data)
    {
        int collectableCollected = 0;
        int movesMade = 0;

        var result = gameSession.result;
        switch (result.type)
        {
            case ObjectiveType.BringDown:
                movesMade = result.movesMade;
                foreach (var item in result.itemsCollected)
                {
                    collectableCollected += item.Value;
                }

                break;
            case ObjectiveType.Collectables:
                movesMade = result.movesMade;
                foreach (var item in result.itemsCollected)
                {
                    collectableCollected += item.Value;
                }

                break;
        }

        var stars = gameSession.level.GetMastery(gameSession.result.score);
        data["stars"] = stars;
        data["obj"] = collectableCollected;
        data["move"] = movesMade;
    }

    public void TrackCheater()
    {
        // Marks the player state and the tracking service alike.
        Pools.meta.playerStateService.instance.GetPlayerState().isConfigTampered = true;
        Alsanor.Tracking.Tracking.Cheater = true;
    }

    public CoreDataTracker CoreData()
    {
        return _coreDataTracker;
    }

    public IFunnelTracker FunnelTracker()
    {
        return _funnelTracker;
    }

    public void TrackSessionStart()
    {
        // Sets the start time that the session-end duration is measured from.
        _sessionDataTracker.OnSessionStart(Alsanor.Tracking.Tracking.sessionTracker.GetSessionTrackerData());
    }
}
