/*
 * Creates this world's mission to finish the exit node (pay the exit items, wait for the balloon).
 * It comes up once the exit node can be worked on, or earlier as soon as the player holds an exit
 * item, and not for a finished exit node.
 */
using System.Collections.Generic;
using Entitas;

public class CreateFinishExitNodeMissionSystem : ACreateMissionSystem
{
    protected readonly Pool _metaPool;

    public CreateFinishExitNodeMissionSystem(Pool metaPool, PlayerState playerState, string worldId) : base(playerState, worldId)
    {
        _metaPool = metaPool;
    }

    public override TriggerOnEvent trigger
    {
        get { return WorldMatcher.TimerNodeState.OnEntityAdded(); }
    }

    public override IMatcher ensureComponents
    {
        get { return WorldMatcher.ExitNode; }
    }

    protected override MissionType missionType
    {
        get { return MissionType.FinishExitNode; }
    }

    protected override bool isCrossWorldMission
    {
        get { return false; }
    }

    protected override bool ShouldTriggerMission(Entity entity, Pool worldPool)
    {
        var state = entity.timerNodeState.nodeState.current;
        return state != TimerNodeState.States.Finished &&
               (state != TimerNodeState.States.Locked || HasAtLeastOnExitItem());
    }

    /// <summary>
    /// New when it comes up right after a level or while the node's unlock is being shown, not
    /// when the world map merely loads.
    /// </summary>
    protected override bool MarkMissionAsNew(Entity entity, Pool worldPool)
    {
        return _metaPool.hasGameSession || entity.hasPreviousTimerNodeState;
    }

    protected override string GetWorldNodeIdToObserve(Entity entity, Pool worldPool)
    {
        return entity.exitNode.instance.nodeId;
    }

    protected override Dictionary<ResourceType, int> GetCosts(Entity entity, Pool worldPool)
    {
        return entity.exitNode.instance.costs;
    }

    protected override Dictionary<string, string> GetAdditionalData(Entity entity, Pool worldPool)
    {
        return new Dictionary<string, string>();
    }

    protected bool HasAtLeastOnExitItem()
    {
        return _metaPool.GetResource(ResourceType.ItemM) > 0;
    }
}
