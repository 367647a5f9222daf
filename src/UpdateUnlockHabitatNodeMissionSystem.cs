/*
 * Marks each UnlockHabitatNode mission finished when the habitat node it observes, matched by node
 * id, gains a state that is not Locked.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class UpdateUnlockHabitatNodeMissionSystem : ISetPool, IReactiveSystem
{
    Pool _worldPool;

    public TriggerOnEvent trigger { get { return WorldMatcher.HabitatNodeState.OnEntityAdded(); } }

    public void SetPool(Pool worldPool)
    {
        _worldPool = worldPool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {

            var mission = _worldPool.GetEntities(WorldMatcher.Mission).Where(e => e.mission.type == MissionType.UnlockHabitatNode);
            foreach (var missionEntity in mission)
            {
                var observedWorldNodeId = missionEntity.mission.observedWorldNodeId;
                if (observedWorldNodeId != entity.habitatNode.instance.nodeId)
                {
                    continue;
                }

                var fullfilled = entity.habitatNodeState.nodeState.current != TimerNodeState.States.Locked;

                // The flag is also set to false, so a node whose new state is Locked leaves its
                // mission unfinished or turns it back.
                missionEntity.isMissionFinished = fullfilled;
            }
        }
    }
}
