/*
 * Reacts when a timer node state is added to an exit node entity. For each such entity whose
 * current state is Finished, it removes the previous timer node state if one is present.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class FinishExitNodeSystem : IReactiveSystem, IEnsureComponents
{
    public TriggerOnEvent trigger => WorldMatcher.TimerNodeState.OnEntityAdded();
    public IMatcher ensureComponents => WorldMatcher.ExitNode;

    public void Execute(List<Entity> entities)
    {
        foreach (Entity e in entities.Where(e => e.timerNodeState.nodeState.current == TimerNodeState.States.Finished))
        {
            if (e.hasPreviousTimerNodeState)
                e.RemovePreviousTimerNodeState();
        }
    }
}
