/*
 * Hides level nodes whose stage lies beyond the furthest unlocked node in a configured list. This
 * runs once at startup and again when the animation queue reaches ShowWorldNodesUnlockAnimation.
 * Both paths recompute the hidden flag of every level node from scratch.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public class TutorialLevelNodeHideSystem : ISetPool, IReactiveSystem, IInitializeSystem
{
    Pool _worldPool;

    /// <summary>
    /// The position of each id in this array is the stage number that GetMaximumStageToShow
    /// returns.
    /// </summary>
    readonly string[] _unlockNodeIds;

    public TutorialLevelNodeHideSystem(string[] unlockNodeIds)
    {
        _unlockNodeIds = unlockNodeIds;
    }

    public TriggerOnEvent trigger
    {
        get { return WorldMatcher.WorldMapAnimationState.OnEntityAdded(); }
    }

    public void SetPool(Pool worldPool)
    {
        _worldPool = worldPool;
    }

    public void Initialize()
    {
        // At startup, true is passed through to IsUnlockedWorldNode; the unlock-animation step
        // passes false.
        UpdateHideNodes(true);
    }

    public void Execute(List<Entity> entities)
    {
        if (_worldPool.hasWorldMapAnimationState && _worldPool.worldMapAnimationState.queue.Peek() == WorldMapAnimationState.ShowWorldNodesUnlockAnimation)
        {
            UpdateHideNodes(false);
        }
    }

    void UpdateHideNodes(bool checkPreviousNodeState)
    {
        var nodeEntities = _worldPool.GetEntities(WorldMatcher.WorldNodeButtonLink);
        var levelEntities = _worldPool.GetEntities(WorldMatcher.LevelNode);
        var largestShownStage = GetMaximumStageToShow(nodeEntities, checkPreviousNodeState);

        foreach (var levelEntity in levelEntities)
        {
            var levelStage = levelEntity.levelNode.instance.GetStage();
            // Won levels are never hidden. Example: with largestShownStage 1, a stage-2 level is
            // hidden, a stage-1 level is hidden only if its zone is undiscovered, and a stage-0
            // level is shown.
            var hide = levelEntity.levelNodeState.nodeState.current != LevelNodeState.States.Won &&
                      (levelStage > largestShownStage || (largestShownStage < 2 && levelStage != 0 && IsInLockedZone(levelEntity)));
                      
            levelEntity.isLevelNodeHidden = hide;

            // This runs on every update, so each visible level above stage 0 is tracked again each
            // time.
            if (levelStage > 0 && hide == false)
            {
                Tracker.instance.TrackFunnel("branched_level_unlock");
            }
        }
    }

    int GetMaximumStageToShow(Entity[] nodeEntities, bool checkPreviousNodeState)
    {
        // Scans backwards, so the highest unlocked index wins; an id with no matching node entity
        // also counts as unlocked. Returning -1 hides every non-won level whose stage is 0 or
        // more.
        for (var k = _unlockNodeIds.Length - 1; k >= 0; k--)
        {
            var nodeId = _unlockNodeIds[k];
            var nodeEntity = nodeEntities.FirstOrDefault(e => e.GetWorldNode().nodeId == nodeId);

            if (nodeEntity == null || nodeEntity.IsUnlockedWorldNode(checkPreviousNodeState))
            {
                return k;
            }
        }

        return -1;
    }

    bool IsInLockedZone(Entity levelNodeEntity)
    {
        return !_worldPool.discoveredZones.IsDiscovered(levelNodeEntity.levelNode.instance.zoneId);
    }
}
