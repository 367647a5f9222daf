/*
 * On initialize, picks the node the world map camera first focuses on and writes a camera focus
 * request to the world pool. The level from a running game session wins. Otherwise a pending
 * show-me request picks a level for its resources, with popups. Failing both, the node with the
 * highest state rank is chosen, with ties broken by node priority.
 */
using System.Linq;
using Entitas;

public class SetCameraFocusSystem : ISetPool, IInitializeSystem
{
    Pool _worldPool;
    readonly Pool _metaPool;

    public SetCameraFocusSystem(Pool metaPool)
    {
        _metaPool = metaPool;
    }

    public void SetPool(Pool pool)
    {
        _worldPool = pool;
    }

    public void Initialize()
    {
        if (_metaPool.hasGameSession)
        {
            var levelNodes = _worldPool.GetEntities(WorldMatcher.LevelNode);
            var gameSessionLevelNode = _metaPool.gameSession.levelNode;
            var gameSessionEntity = levelNodes.FirstOrDefault(e => e.levelNode.instance.nodeId == gameSessionLevelNode.nodeId);
            // If no level node matches the session's node id, the show-me or ranked choice below
            // is used.
            if (gameSessionEntity != null)
            {
                _worldPool.ReplaceCameraFocus(gameSessionEntity.worldNodeButtonLink.instance, 0f, 0f);
                return;
            }
        }

        Entity camFocusEntity;
        CameraFocusOptions opt;
        float delay;
        if (_metaPool.hasShowMeLevelAfterSwitchingWorlds)
        {
            camFocusEntity = ShowMeButtonAlgorithm.instance.FindNextLevelForResources(_worldPool, _metaPool.showMeLevelAfterSwitchingWorlds.resources, ShowMeButtonAlgorithm.ResultBias.Items);
            opt = new CameraFocusOptions() {
                showLevelInfoPopup = true,
                gameSessionSourceEvent = GameSessionSourceEvent.ShowMeButton,
                showTimerNodePopup = true
            };
            // Passed in the focusTime position, so the move to the show-me level takes half a
            // second instead of being immediate.
            delay = .5f;
        }
        else
        {
            camFocusEntity = GetLevelNodeToHighlight();
            opt = new CameraFocusOptions();
            delay = 0;
        }
        _worldPool.ReplaceCameraFocus(camFocusEntity.worldNodeButtonLink.instance, 0f, delay, opt);
    }

    /// <summary>
    /// Groups nodes by state rank and walks the groups from highest to lowest. It returns the best
    /// node by priority in the first group, which is always the highest one. Example: an unlocked
    /// exit node (rank 6) beats any unlocked level (rank 4), whatever their node priorities.
    /// </summary>
    Entity GetLevelNodeToHighlight()
    {
        Entity champion = null;

        var worldNodes = _worldPool.GetEntities(WorldMatcher.WorldNodeButtonLink);
        var worldNodesByState = worldNodes
                .GroupBy(e => GetWorldNodeStatePriority(e))
                .OrderByDescending(g => g.Key);

        foreach (var worldNodeGroup in worldNodesByState)
        {
            foreach (var contender in worldNodeGroup)
            {
                if (IsBetterMatch(champion, contender))
                {
                    champion = contender;
                }
            }

            if (champion != null)
                break;
        }

        return champion;
    }

    bool IsBetterMatch(Entity champion, Entity contender)
    {
        if (champion == null)
        {
            return true;
        }

        // Uses >=, so among equal priorities the last contender in group order wins.
        if (contender.GetWorldNode().priority >= champion.GetWorldNode().priority)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Maps node type and state to a rank: unlocked exit 6, unlocked bridge 5, unlocked level 4,
    /// unlocked companion or habitat 3, won level 2, locked level 1, anything else 0.
    /// </summary>
    int GetWorldNodeStatePriority(Entity entity)
    {
        var node = entity.GetWorldNode();
        var state = entity.GetWorldNodeState();

        if (node is ExitNode && (TimerNodeState.States)state == TimerNodeState.States.Unlocked)
            return 6;// always jump to the next episode
        if (node is BridgeNode && (TimerNodeState.States)state == TimerNodeState.States.Unlocked)
            return 5;// always show collecting a broken bridge
        // Level nodes use their own state enum; any other level state falls through to 0, since
        // the companion/habitat check below can't match a level node.
        if (node is LevelNode)
        {
            switch ((LevelNodeState.States)state)
            {
                case LevelNodeState.States.Unlocked:
                    return 4;
                case LevelNodeState.States.Won:
                    return 2;
                case LevelNodeState.States.Locked:
                    return 1;
            }
        }
        if ((node is CompanionNode || node is HabitatNode) &&
                (TimerNodeState.States)state == TimerNodeState.States.Unlocked)
            return 3;// available middle priority

        return 0;
    }
}
