/*
 * Turns game and map events into funnel step names and sends each one at most once. Step names
 * come from the FunnelStepName templates, filled with the current funnel level number or a node,
 * dialog, bridge or world id. They either go straight to TrackFunnel or pass through the ITracker
 * given to Setup. TrackFunnel looks the name up in the id table from the constructor and drops
 * unknown names and ids not above the last one recorded in the player state; before player state
 * exists, it drops names already stored in PlayerPrefs. Setup must run before any method that
 * reads the player state, since that read goes through the pool it stores. StartOfRound and
 * EndOfRound create and tear down a per-round CoreGameFunnelTracker.
 */
using System.Collections.Generic;
using System.Linq;
using NLog;
using Entitas;
using Alsanor.Tracking;
using Alsanor.Tracking.Calls;
using UnityEngine;

public class FunnelTracker : IFunnelTracker
{
    /// <summary>
    /// Maps a step name to its numeric id; only names in this table are ever sent, and ids must
    /// grow along the funnel because TrackFunnel skips any id not above the last one recorded.
    /// </summary>
    private Dictionary<string, uint> _funnelIdByName;

    private Pool _metaPool;
    private ITracker _tracker;
    private string _currentWorldId;

    private CoreGameFunnelTracker _coreGameFunnelTracker;


    public FunnelTracker(Dictionary<string, uint> funnelSteps)
    {
        _funnelIdByName = funnelSteps;
    }

    /// <summary>
    /// Read through the pool stored by Setup on each access, so it cannot be used before Setup.
    /// </summary>
    private PlayerState PlayerState { get { return _metaPool.playerStateService.instance.GetPlayerState(); } }

    /// <summary>
    /// Stored in the player state rather than here; UpdateCurrentLevelNumber recomputes it from won
    /// nodes.
    /// </summary>
    private int CurrentLevelNumber { get { return PlayerState.currentFunnelLevelNumber; } }

    public void Setup(Pool metaPool, ITracker tracker)
    {
        _tracker = tracker;
        _metaPool = metaPool;
        // Zero is treated as unset, so a fresh player starts at level 1 and the first level-based
        // names read level_1_...
        if (CurrentLevelNumber == 0)
        {
            PlayerState.currentFunnelLevelNumber = 1;
        }
    }


    public void SetCurrentWorld(string worldId)
    {
        _currentWorldId = worldId;
    }


    public void StartOfRound(Pool corePool, GameSessionComponent gameSession, PlayerState state, SbsTracker sbsTracker)
    {
        // When the level node before this one is already Won, no new CoreGameFunnelTracker is
        // built for the round.
        var skipSetup = gameSession.previousLevelNodeState.current == LevelNodeState.States.Won;
        if (!skipSetup)
        {
            _coreGameFunnelTracker = new CoreGameFunnelTracker();
            _coreGameFunnelTracker.Setup(corePool, _metaPool, gameSession.levelNode.nodeId, CurrentLevelNumber, sbsTracker, null);
        }
    }

    public void EndOfRound()
    {
        // Tearing down and clearing the field makes a second call a no-op and lets the next
        // StartOfRound build a fresh instance.
        if (_coreGameFunnelTracker != null)
        {
            _coreGameFunnelTracker.TearDown();
            _coreGameFunnelTracker = null;
        }
    }

    public void TrackFunnel(string stepname)
    {
        // This condition is a little fishy if the game is transferring a user savegame from a phone to another
        // PlayerState will exist but the user never started the game.
        if (Pools.meta.hasPlayerStateService)
        {
            // Names without {level} pass through unchanged; the level is filled only when player
            // state is available.
            stepname = FunnelStepName.InsertLevelNumber(stepname, CurrentLevelNumber);
        }

        // Unknown names stop here, before any player state or PlayerPrefs is changed.
        if (!_funnelIdByName.ContainsKey(stepname))
        {
            return;
        }

        var functionId = _funnelIdByName[stepname];
        if (Pools.meta.hasPlayerStateService)
        {
            var player = Pools.meta.playerStateService.instance.GetPlayerState();

            var lastFunnelStep = player.lastFunnelStep;
            // Ids only move forward: with a last id of 12, a step with id 10 is skipped and one
            // with id 15 is sent and stored. A later step with id 13 is then skipped too.
            if (functionId <= lastFunnelStep)
            {
                // skip if we had this question already!
                return;
            }
            player.lastFunnelStep = functionId;
        }
        else
        {
            // Before player state exists, each step name is remembered as a PlayerPrefs key and
            // saved at once, so it is sent only once on this device while this fallback is in use.
            if (PlayerPrefs.HasKey(stepname))
            {
                // skip if we had this question already!
                return;
            }
            PlayerPrefs.SetInt(stepname, 1);
            PlayerPrefs.Save();

            if (stepname != "game_started") // This is the first funnel step and is normal at first start
            {
                string message = string.Format("PlayerState is not initialized! Saving stepname ({0}) to playerPrefs without saving in playerState.", stepname);
                Log.Warn(message);
            }
        }

        // Reached only for new steps; both branches above have recorded the step before it is
        // sent.
        Funnel.Step(functionId, stepname);
        Log.Info("<color=green>[Funnel]</color>: " + stepname + " - " + functionId);
    }

    public void TrackOnLevelStarted(string nodeId)
    {
        // Sends both a level-number and a node-id variant of the same event; these go through the
        // ITracker rather than calling TrackFunnel directly.
        var stepName = FunnelStepName.InsertLevelNumber(FunnelStepName.LEVEL_STARTED, CurrentLevelNumber);
        _tracker.TrackFunnel(stepName);
        stepName = FunnelStepName.InsertNodeId(FunnelStepName.NODE_STARTED, nodeId);
        _tracker.TrackFunnel(stepName);
    }

    public void TrackHitPlayForNextLevel(string nodeId)
    {
        // Nothing is sent when the node is already Won, so replaying a finished level adds no play
        // steps.
        if (!IsLevelNodeWon(e => e.levelNode.instance.nodeId == nodeId))
        {
            var stepname = FunnelStepName.InsertLevelNumber(FunnelStepName.LEVEL_HIT_PLAY, CurrentLevelNumber);
            _tracker.TrackFunnel(stepname);
            stepname = FunnelStepName.InsertNodeId(FunnelStepName.NODE_HIT_PLAY, nodeId);
            _tracker.TrackFunnel(stepname);
        }
    }

    public void TrackRewards(string nodeId)
    {
        var stepname = FunnelStepName.InsertLevelNumber(FunnelStepName.LEVEL_REWARDS, CurrentLevelNumber);
        // Unlike the level-start and play events, the loading and reward steps call this class's
        // TrackFunnel directly.
        TrackFunnel(stepname);
        stepname = FunnelStepName.InsertNodeId(FunnelStepName.NODE_REWARDS, nodeId);
        TrackFunnel(stepname);
    }

    public void TrackStartLoadingLevel(string nodeId)
    {
        var stepname = FunnelStepName.InsertLevelNumber(FunnelStepName.LEVEL_START_LOADING, CurrentLevelNumber);
        TrackFunnel(stepname);
        stepname = FunnelStepName.InsertNodeId(FunnelStepName.LEVEL_NODE_START_LOADING, nodeId);
        TrackFunnel(stepname);
    }

    public void TrackEndLoadingLevel(string nodeId)
    {
        var stepname = FunnelStepName.InsertLevelNumber(FunnelStepName.LEVEL_END_LOADING, CurrentLevelNumber);
        TrackFunnel(stepname);
        stepname = FunnelStepName.InsertNodeId(FunnelStepName.LEVEL_NODE_END_LOADING, nodeId);
        TrackFunnel(stepname);
    }

    public void TrackStartLoadingWorldMap(string nodeId, string levelId)
    {
        var stepname = FunnelStepName.InsertLevelNumber(FunnelStepName.MAP_START_LOADING, CurrentLevelNumber);
        TrackFunnel(stepname);
        stepname = FunnelStepName.InsertNodeId(FunnelStepName.MAP_NODE_START_LOADING, nodeId);
        TrackFunnel(stepname);
    }

    public void TrackEndLoadingWorldMap(string nodeId, string levelId)
    {
        var stepname = FunnelStepName.InsertLevelNumber(FunnelStepName.MAP_END_LOADING, CurrentLevelNumber);
        TrackFunnel(stepname);
        stepname = FunnelStepName.InsertNodeId(FunnelStepName.MAP_NODE_END_LOADING, nodeId);
        TrackFunnel(stepname);
    }

    public void TrackCompanionMapDialog(string textKey)
    {
        // Patterns are checked in this order and the first substring match wins; keys that match
        // none send nothing.
        if (textKey.Contains(FunnelStepName.LEVEL_COMPANION_WON_SPEECH_PATTERN))
        {
            // Only {dialog} is filled here; e.g. a key ending in 0 gives
            // level_{level}_won_speech1.
            var stepname = FunnelStepName.InsertDialogNumber(FunnelStepName.LEVEL_COMPANION_WON_SPEECH, DialogIndexFromTextKey(textKey));
            _tracker.TrackFunnel(stepname);
        }
        else if (textKey.Contains(FunnelStepName.LEVEL_COMPANION_TUTORIAL_SPEECH_PATTERN))
        {
            var stepname = FunnelStepName.InsertDialogNumber(FunnelStepName.NODE_COMPANION_WON_SPEECH, DialogIndexFromTextKey(textKey));
            // The node id comes from the last won level in the player state, not from an argument.
            var nodeId = _metaPool.playerStateService.instance.GetPlayerState().lastWonLevelId;
            stepname = FunnelStepName.InsertNodeId(stepname, nodeId);
            _tracker.TrackFunnel(stepname);
        }
        else if (textKey.Contains(FunnelStepName.LEVEL_COMPANION_BRIDGE_UNLOCK_SPEECH_PATTERN))
        {
            var stepname = FunnelStepName.InsertDialogNumber(FunnelStepName.LEVEL_COMPANION_BRIDGE_UNLOCK_SPEECH, DialogIndexFromTextKey(textKey));
            var lastNodeId = _metaPool.playerStateService.instance.GetPlayerState().lastWonLevelId;
            // The bridge template has no {nodeId}, so this replace leaves the name unchanged.
            stepname = FunnelStepName.InsertNodeId(stepname, lastNodeId);
            _tracker.TrackFunnel(stepname);
        }
    }

    private char DialogIndexFromTextKey(string textKey)
    {
        // Takes the key's last character and shifts it up by one, so a key ending in 0 gives 1 and
        // one ending in 2 gives 3.
        var lastChar = textKey[textKey.Length - 1];
        var parsedChar = (char)(lastChar + 1);
        return parsedChar;
    }


    public void UpdateCurrentLevelNumber()
    {
        var collection = PlayerState.levelNodeStates;
        // Counts every won level node, so with 4 won the funnel level becomes 5, whichever nodes
        // they are.
        var levelsWon = collection.Count(l => l.Value.current == LevelNodeState.States.Won);
        PlayerState.currentFunnelLevelNumber = levelsWon + 1;
    }

    public void TrackLevelInfoPopup(string nodeId)
    {
        // Same guard as TrackHitPlayForNextLevel: won nodes send no info steps.
        if (!IsLevelNodeWon(e => e.levelNode.instance.nodeId == nodeId))
        {
            var stepname = FunnelStepName.InsertLevelNumber(FunnelStepName.LEVEL_INFO, CurrentLevelNumber);
            _tracker.TrackFunnel(stepname);
            stepname = FunnelStepName.InsertNodeId(FunnelStepName.NODE_INFO, nodeId);
            _tracker.TrackFunnel(stepname);
        }
    }

    public void TrackMissionBridge(string stepName, string bridgeNodeId)
    {
        // stepName should carry {bridge}; with bridge id X, MISSION_BRIDGE_START becomes
        // mission_X_start.
        var stepname = FunnelStepName.InsertBridgeNumber(stepName, bridgeNodeId);
        _tracker.TrackFunnel(stepname);
    }

    public void TrackEndOfWorld()
    {
        // Uses the id from SetCurrentWorld; if none was set, string.Replace with null removes the
        // tag, giving exit_gate__repaired.
        var stepname = FunnelStepName.InsertWorldNumber(FunnelStepName.REPAIRED_GATE_FOR_WORLD, _currentWorldId);
        _tracker.TrackFunnel(stepname);
    }

    /// <summary>
    /// Use this method only if the level is still current (OnLevelStarted or OnLevelWonAnimationFinished).
    /// If playerestate changed this level into won nothing will happen
    /// I.e. OnLevelWonAnimationFinished is called after the playerState._currentNode.state has been changed to Won!
    /// </summary>
    private bool IsLevelNodeWon(System.Func<Entity, bool> isCurrentNode)
    {
        var levelNodes = Pools.world.GetEntities(WorldMatcher.LevelNode);
        // Only the first level node entity the predicate accepts is checked.
        var node = levelNodes.FirstOrDefault(isCurrentNode);
        return node.levelNodeState.nodeState.current == LevelNodeState.States.Won;
    }

}

/// <summary>
/// Step name templates whose tags the Insert methods fill by plain, case-sensitive string
/// replacement; names without tags, such as GAME_STARTED, are sent as they are.
/// </summary>
public static class FunnelStepName
{
    public const string GAME_STARTED = "game_started";
    public const string START_LOADING = "start_loading";
    public const string END_FIRST_LOADING_SCREEN = "end_loading_screen";

    public const string BRANCHED_LEVEL_UNLOCK = "branched_level_unlock";

    public const string LEVEL_INFO = "level_{level}_info";
    public const string NODE_INFO = "node_{nodeId}_info";

    public const string LEVEL_STARTED = "level_{level}_started";
    public const string NODE_STARTED = "node_{nodeId}_started";

    public const string LEVEL_MOVE = "level_{level}_move_{move}";
    public const string NODE_MOVE = "node_{nodeId}_move_{move}";

    public const string LEVEL_LAST_HURRAH = "level_{level}_last_hurrah";
    public const string NODE_LAST_HURRAH = "node_{nodeId}_last_hurrah";

    public const string NODE_MOVE_AFTER_ROOM_CHANGE = "node_{nodeId}_move_after_digging";

    public const string LEVEL_START_LOADING = "level_{level}_start_loading_level";
    public const string LEVEL_END_LOADING = "level_{level}_end_loading_level";
    public const string LEVEL_NODE_START_LOADING = "node_{nodeId}_start_loading_level";
    public const string LEVEL_NODE_END_LOADING = "node_{nodeId}_end_loading_level";

    public const string MAP_START_LOADING = "level_{level}_start_loading_map";
    public const string MAP_END_LOADING = "level_{level}_end_loading_map";
    public const string MAP_NODE_START_LOADING = "node_{nodeId}_start_loading_map";
    public const string MAP_NODE_END_LOADING = "node_{nodeId}_end_loading_map";

    public const string LEVEL_REWARDS = "level_{level}_rewards";
    public const string NODE_REWARDS = "node_{nodeId}_rewards";
    public const string LEVEL_GET_REWARDS = "level_{level}_get_rewards";

    public const string LEVEL_COMPANION_WON_SPEECH = "level_{level}_won_speech{dialog}";
    /// <summary>
    /// The _PATTERN constants are not step names but substrings that TrackCompanionMapDialog
    /// searches for in dialog text keys.
    /// </summary>
    public const string LEVEL_COMPANION_WON_SPEECH_PATTERN = "tutorial.free_companion.dialog.";
    public const string NODE_COMPANION_WON_SPEECH = "node_{nodeId}_won_speech{dialog}";
    public const string LEVEL_COMPANION_TUTORIAL_SPEECH_PATTERN = "tutorial.habitat.dialog.";

    public const string LEVEL_COMPANION_BRIDGE_UNLOCK_SPEECH = "branched_level_unlock_speech{dialog}";
    public const string LEVEL_COMPANION_BRIDGE_UNLOCK_SPEECH_PATTERN = "tutorial.bridge_0.dialog.";

    public const string LEVEL_HIT_PLAY = "level_{level}_play";
    public const string NODE_HIT_PLAY = "node_{nodeId}_play";

    public const string MISSION_BRIDGE_START = "mission_{bridge}_start";
    public const string MISSION_BRIDGE_PRECONDITION_MET = "mission_{bridge}_precondition_met";
    public const string MISSION_BRIDGE_UNLOCK_START = "mission_{bridge}_unlock_start";
    public const string BRIDGE_UNLOCKED = "{bridge}_unlocked";

    public const string REPAIRED_GATE_FOR_WORLD = "exit_gate_{worldId}_repaired";
    public const string SHOW_POINTER_B_STAGE = "pointer_b_stages";


    public static class ReplacementTags
    {
        public const string LEVEL = "{level}";
        public const string MOVE = "{move}";
        public const string DIALOG = "{dialog}";
        public const string BRIDGE = "{bridge}";
        public const string NODE = "{nodeId}";
        public const string WORLD = "{worldId}";
    }


    /// <summary>
    /// Each Insert method replaces every occurrence of one tag and leaves names without it
    /// unchanged; e.g. level_{level}_info with 3 becomes level_3_info.
    /// </summary>
    public static string InsertLevelNumber(string stepname, int levelNumber)
    {
        return stepname.Replace(ReplacementTags.LEVEL, levelNumber.ToString());
    }

    public static string InsertMoveNumber(string stepname, int moveNumber)
    {
        return stepname.Replace(ReplacementTags.MOVE, moveNumber.ToString());
    }

    public static string InsertDialogNumber(string stepname, char dialogNumber)
    {
        return stepname.Replace(ReplacementTags.DIALOG, dialogNumber.ToString());
    }

    public static string InsertBridgeNumber(string stepname, string bridgeNumber)
    {
        return stepname.Replace(ReplacementTags.BRIDGE, bridgeNumber);
    }

    public static string InsertNodeId(string stepname, string nodeId)
    {
        return stepname.Replace(ReplacementTags.NODE, nodeId);
    }

    public static string InsertWorldNumber(string stepname, string worldNumber)
    {
        return stepname.Replace(ReplacementTags.WORLD, worldNumber);
    }
}
