/*
 * Reacts to timer state being added on companion-node entities. For each one whose state is
 * Finished, it grants that node's companion in the meta pool and drops any stored previous timer
 * state.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class HelpCompanionSystem : IReactiveSystem, IReactiveExecuteSystem, IEnsureComponents
{
    
    readonly Pool _metaPool;

    public HelpCompanionSystem(Pool metaPool)
    {
        _metaPool = metaPool;
    }

    public TriggerOnEvent trigger { get { return WorldMatcher.TimerNodeState.OnEntityAdded(); } }
    public IMatcher ensureComponents { get { return WorldMatcher.CompanionNode; } }

    public void Execute(List<Entity> entities)
    {
        var finishedEntities = entities.Where(e => e.timerNodeState.nodeState.current == TimerNodeState.States.Finished);
        foreach (var worldEntity in finishedEntities)
        {
            _metaPool.AddCompanion(worldEntity.companionNode.instance.companion);
            // Removing the previous state lets the render systems, which trigger on its removal,
            // switch to showing the current state.
            if (worldEntity.hasPreviousTimerNodeState)
            {
                worldEntity.RemovePreviousTimerNodeState();
            }
        }
    }
}
