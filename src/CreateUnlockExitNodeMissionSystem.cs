/*
 * Supplies the exit-node details to the shared mission creation in ACreateMissionSystem. It fires
 * when an exit node gets a timer state, observes that exit node, stays within its own world, and
 * has no costs or extra data. The mission is marked new only when the start level node given to
 * the constructor was Locked in its previous state.
 */
using System.Collections.Generic;
using System.Linq;

public class CreateUnlockExitNodeMissionSystem : ACreateMissionSystem {
    string _startNodeId;

    public CreateUnlockExitNodeMissionSystem(PlayerState playerState, string worldId, string startNodeId) : base(playerState, worldId) {
        _startNodeId = startNodeId;
    }
    public override Entitas.TriggerOnEvent trigger { get { return WorldMatcher.TimerNodeState.OnEntityAdded(); } }

    public override Entitas.IMatcher ensureComponents { get { return WorldMatcher.ExitNode; } }

    protected override MissionType missionType { get { return MissionType.UnlockExitNode; } }

    protected override bool isCrossWorldMission { get { return false; } }

    protected override bool ShouldTriggerMission(Entitas.Entity entity, Entitas.Pool worldPool) {
        return true;
    }

    protected override bool MarkMissionAsNew(Entitas.Entity entity, Entitas.Pool worldPool) {
        // Enumerable.First throws if no LevelNode entity carries the start node id passed to the
        // constructor.
        var startNode = worldPool.GetEntities(WorldMatcher.LevelNode).First(e => e.levelNode.instance.nodeId == _startNodeId);

        // A start node without a previous state does not count as new.
        return startNode.hasPreviousLevelNodeState && startNode.previousLevelNodeState.nodeState.current == LevelNodeState.States.Locked;
    }
    protected override string GetWorldNodeIdToObserve(Entitas.Entity entity, Entitas.Pool worldPool) {
        return entity.exitNode.instance.nodeId;
    }
    protected override System.Collections.Generic.Dictionary<ResourceType, int> GetCosts(Entitas.Entity entity, Entitas.Pool worldPool) {
        return new System.Collections.Generic.Dictionary<ResourceType,int>();
    }
    protected override System.Collections.Generic.Dictionary<string, string> GetAdditionalData(Entitas.Entity entity, Entitas.Pool worldPool) {
        return null;    
    }
}
