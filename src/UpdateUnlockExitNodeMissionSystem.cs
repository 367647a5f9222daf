/*
 * Keeps UnlockExitNode missions in step with their exit node. Whenever an exit node's timer state
 * is added or its previous timer state changes, each such mission observing that node is marked
 * finished if the node is not Locked.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class UpdateUnlockExitNodeMissionSystem : ISetPool, IMultiReactiveSystem, IEnsureComponents
{
    Pool _worldPool;

    public TriggerOnEvent[] triggers { get { return new[] { WorldMatcher.TimerNodeState.OnEntityAdded(), WorldMatcher.PreviousTimerNodeState.OnEntityAddedOrRemoved() }; } }
    public IMatcher ensureComponents { get { return WorldMatcher.ExitNode; } }

    public void SetPool(Pool worldPool)
    {
        _worldPool = worldPool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            var mission = _worldPool.GetEntities(WorldMatcher.Mission).Where(e => e.mission.type == MissionType.UnlockExitNode);
            foreach (var missionEntity in mission)
            {
                var observedWorldNodeId = missionEntity.mission.observedWorldNodeId;
                if (observedWorldNodeId != entity.exitNode.instance.nodeId)
                {
                    continue;
                }

                var fullfilled = entity.timerNodeState.nodeState.current != TimerNodeState.States.Locked;

                // The flag is assigned both ways, so a node that returns to Locked clears the
                // finished flag.
                missionEntity.isMissionFinished = fullfilled;
            }
        }
    }
}
