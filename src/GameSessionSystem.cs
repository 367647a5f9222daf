/*
 * Drives the game session through its states and records the outcome. Each time a game session
 * component is added, an Uninitialized session is set to Open, and an Open session that has a
 * result is set to Close. Before a won session closes, this system moves rewards from world
 * progress to the player, unlocks the next nodes and records the win with score and mastery. It
 * also pushes the new node states onto world-pool entities while keeping their prior states, then
 * saves the player state. Sessions in Close, or Open without a result, are left untouched. SetPool
 * must run before Initialize, which attaches the handler.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Alsanor.Services.ErrorAnalytics;

public class GameSessionSystem : ISetPool, IInitializeSystem, IClearReactiveSystem
{
    private Entitas.Pool _metaPool;

    public void SetPool(Entitas.Pool metaPool)
    {
        _metaPool = metaPool;
    }

    public void Initialize()
    {
        _metaPool.GetGroup(MetaMatcher.GameSession).OnEntityAdded += SaveGameSession;
    }

    public void SaveGameSession(Entitas.Group group, Entitas.Entity entity, int index, Entitas.IComponent component)
    {
        var gameSession = entity.gameSession;
        if (gameSession.state == GameSessionState.Uninitialized)
        {
            OpenSession(gameSession.levelNode.levelId, gameSession.levelNode.nodeId);
        }
        else if (gameSession.state == GameSessionState.Open && CanCloseSession(gameSession))
        {
            var outcome = gameSession.result.outcome;
            if (outcome == Outcome.Won)
            {
                var playerState = _metaPool.playerStateService.instance.GetPlayerState();
                var worldConfig = _metaPool.currentWorldConfig.config;
                // The indexer throws if the player state has no progress for the current world.
                var worldProgress = playerState.worldProgresses[worldConfig.worldId];

                SaveRewards(worldProgress, gameSession.rewards);
                // This runs before AddPreviousNodeStates, which reads each next node's
                // player-state entry by key and throws if one is missing.
                WorldsProgressHelper.UnlockNextNodes(worldConfig, playerState, gameSession.nextNodeIds, worldProgress);
                // This must come before AddPreviousLevelNodeStateForWonLevelNode, which reads this
                // node's entry; SaveWonLevelNodeState ensures that entry exists.
                SaveWonLevelNodeState(playerState, worldProgress, gameSession.levelNode.nodeId, gameSession.result.score, gameSession.level.GetMastery(gameSession.result.score));
                AddPreviousNodeStates(worldConfig, gameSession.nextNodeIds, playerState);
                AddPreviousLevelNodeStateForWonLevelNode(
                    gameSession.levelNode.nodeId,
                    gameSession.previousLevelNodeState,
                    playerState);

                // The player state is saved once, after all player-state changes for the win.
                _metaPool.playerStateService.instance.SavePlayerState();
            }

            // Sessions that were not won skip all bookkeeping and are only closed.
            CloseSession(gameSession.levelNode.levelId, gameSession.levelNode.nodeId);
        }
    }

    private void AddPreviousLevelNodeStateForWonLevelNode(string nodeId, LevelNodeState previousLevelNodeState, PlayerState playerState)
    {
        var worldPool = Pools.world;
        
        var levelStateNodeEntities = worldPool.GetEntities(WorldMatcher.LevelNodeState);
        // The match goes through the levelNode component, so the entity needs that component too.
        // When nothing matches, the error is logged and the world pool is left unchanged.
        var levelStateNodeEntity = levelStateNodeEntities.FirstOrDefault(e => e.levelNode.instance.nodeId == nodeId);
        if (levelStateNodeEntity == null)
        {
            NLog.Log.Error("Did not find entity with nodeId: "+nodeId);
            return;
        }
        
        var wonLevelNodeState = playerState.levelNodeStates[nodeId];
        // The previous state becomes a copy of the state captured in the session, not the entity's
        // current one. The entity's state then becomes the player state's won entry.
        levelStateNodeEntity.ReplacePreviousLevelNodeState(new LevelNodeState(previousLevelNodeState));            
        levelStateNodeEntity.ReplaceLevelNodeState(wonLevelNodeState);
    }

    private static bool CanCloseSession(GameSessionComponent gameSession)
    {
        // A session can close once any result is set, whatever the outcome.
        return gameSession.result != null;
    }

    private void OpenSession(string levelId, string nodeId)
    {
        ErrorAnalytics.AddBreadcrumb("Open game session. LevelId: " + levelId + ", NodeId: " + nodeId);
        _metaPool.ReplaceGameSessionState(GameSessionState.Open);
    }

    private void CloseSession(string levelId, string nodeId)
    {
        ErrorAnalytics.AddBreadcrumb("Close game session. LevelId: " + levelId + ", NodeId: " + nodeId);
        _metaPool.ReplaceGameSessionState(GameSessionState.Close);
    }

    private void SaveRewards(WorldProgress worldProgress, Dictionary<ResourceType, int> rewards)
    {
        if (rewards != null)
        {
            // Each reward moves from world progress to the player. For example, a reward of 5 adds
            // 5 to the meta-pool resource and passes -5 to the world progress tally.
            foreach (var reward in rewards)
            {
                _metaPool.AddResource(reward.Key, reward.Value);
                worldProgress.resources.AddToExistingValue(reward.Key, -reward.Value);
            }
        }
    }

    private void AddPreviousNodeStates(WorldConfig config, string[] nextNodeIds, PlayerState playerState)
    {
        var worldPool = Pools.world;
        
        var levelStateNodeEntities = worldPool.GetEntities(WorldMatcher.LevelNodeState);
        // These are all timer-state entities; they are searched below for bridge, companion and
        // exit nodes alike.
        var bridgeNodeEntities = worldPool.GetEntities(WorldMatcher.TimerNodeState);
        var habitatNodeEntities = worldPool.GetEntities(WorldMatcher.HabitatNodeState);

        // When there are no next nodes, all world entities stay unchanged.
        if (nextNodeIds == null) return;
    
        foreach (var nodeId in nextNodeIds)
        {
            // Throws if a next node id is missing from the world config.
            var worldNode = config.nodes[nodeId];

            // Node types without a case here are skipped.
            switch (worldNode.type) {
                case WorldNodeType.LevelNode:
                    bool LevelNodeMatch(Entity e) => e.levelNode.instance.nodeId == nodeId;
                    var levelNodeEntity = levelStateNodeEntities.FirstOrDefault(LevelNodeMatch);
                    if (levelNodeEntity != null)
                    {                 
                        var levelNodeState = playerState.levelNodeStates[nodeId];             
                        // The current state is kept as the previous one before the player state's
                        // entry replaces it; every branch follows this order.
                        levelNodeEntity.ReplacePreviousLevelNodeState(new LevelNodeState(levelNodeEntity.levelNodeState.nodeState));            
                        levelNodeEntity.ReplaceLevelNodeState(levelNodeState);
                    }
                    break;

                case WorldNodeType.BridgeNode:
                    bool BridgeNodeMatch(Entity e) => e.GetWorldNode().nodeId == nodeId;
                    var bridgeNodeEntity = bridgeNodeEntities.FirstOrDefault(BridgeNodeMatch);
                    if (bridgeNodeEntity != null)
                    {
                        var bridgeNodeState = playerState.bridgeNodeStates[nodeId];
                        // Timer nodes record only the current state value, with locked set to
                        // false.
                        bridgeNodeEntity.ReplacePreviousTimerNodeState(bridgeNodeEntity.timerNodeState.nodeState.current, false);
                        bridgeNodeEntity.ReplaceTimerNodeState(bridgeNodeState);
                    }
                    break;

                case WorldNodeType.CompanionNode:
                    bool CompanionNodeMatch(Entity e) => e.GetWorldNode().nodeId == nodeId;
                    // Companion nodes are looked up among the timer-state entities and reuse the
                    // bridge variable; exit nodes below do the same.
                    bridgeNodeEntity = bridgeNodeEntities.FirstOrDefault(CompanionNodeMatch);
                    if (bridgeNodeEntity != null)
                    {
                        var companionNodeState = playerState.companionNodeStates[nodeId];
                        bridgeNodeEntity.ReplacePreviousTimerNodeState(bridgeNodeEntity.timerNodeState.nodeState.current, false);
                        bridgeNodeEntity.ReplaceTimerNodeState(companionNodeState);
                    }
                    break;

                case WorldNodeType.ExitNode:
                    bool ExitNodeMatch(Entity e) => e.GetWorldNode().nodeId == nodeId;
                    bridgeNodeEntity = bridgeNodeEntities.FirstOrDefault(ExitNodeMatch);
                    if (bridgeNodeEntity != null)
                    {
                        var exitNodeState = playerState.exitNodeStates[nodeId];
                        bridgeNodeEntity.ReplacePreviousTimerNodeState(bridgeNodeEntity.timerNodeState.nodeState.current, false);
                        bridgeNodeEntity.ReplaceTimerNodeState(exitNodeState);
                    }
                    break;

                case WorldNodeType.HabitatNode:
                    bool HabitatNodeMatch(Entity e) => e.habitatNode.instance.nodeId == nodeId;
                    var habitatNodeEntity = habitatNodeEntities.FirstOrDefault(HabitatNodeMatch);
                    if (habitatNodeEntity != null)
                    {                 
                        var habitatNodeState = playerState.habitatNodeStates[nodeId];             
                        habitatNodeEntity.ReplacePreviousHabitatNodeState(new HabitatNodeState(habitatNodeEntity.habitatNodeState.nodeState));            
                        habitatNodeEntity.ReplaceHabitatNodeState(habitatNodeState);
                    }
                    break;
            }
        }
    }

    private void SaveWonLevelNodeState(PlayerState playerState, WorldProgress worldProgress, string nodeId, int score, int mastery)
    {
        // An existing entry is upgraded. The won and unlocked counts move only if TrySetNodeState
        // reports that the change to Won was made.
        if (playerState.levelNodeStates.ContainsKey(nodeId))
        {
            if (playerState.levelNodeStates[nodeId].TrySetNodeState(LevelNodeState.States.Won))
            {
                worldProgress.wonLevelNodes++;
                worldProgress.unlockedLevelNodes--;
            }

            // The score keeps its highest value.
            if (score > playerState.levelNodeStates[nodeId].score)
            {
                playerState.levelNodeStates[nodeId].score = score;
            }

            var currentMastery = playerState.levelNodeStates[nodeId].mastery;
            // Mastery only rises, and the world total grows by the difference. For example,
            // current mastery 1 and new mastery 3 adds 2.
            if ( mastery > currentMastery)
            {
                worldProgress.mastery += (mastery - currentMastery);
                playerState.levelNodeStates[nodeId].mastery = mastery;
            }
        }
        else
        {
            // For a missing entry, the warning is logged only when a level was won before. The win
            // is then still counted and a Won entry is added.
            if (!string.IsNullOrEmpty(playerState.lastWonLevelId))
            {
                 Alsanor.Services.ErrorAnalytics.Log.Warning("Exceptional playerstate operation", $"LevelnodeState of levelNode {nodeId} was set to \"Won\" without having it in the playerstate. It should exist already before with the state \"Unlocked\".");
                 NLog.Log.Warn($"LevelnodeState of levelNode {nodeId} was set to \"Won\" without having it in the playerstate. It should exist already before with the state \"Unlocked\".");
            }

            worldProgress.unlockedLevelNodes--;
            worldProgress.wonLevelNodes++;
            worldProgress.mastery += mastery;
            playerState.levelNodeStates.Add(nodeId, new LevelNodeState
            {
                current = LevelNodeState.States.Won,
                score = score,
                mastery = mastery
            });
        }
    }
}
