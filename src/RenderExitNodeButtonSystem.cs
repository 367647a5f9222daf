using System.Collections.Generic;
using Entitas;

/// <summary>
/// Pushes the timer state of exit-node entities to their ExitNodeButton whenever timer state is
/// added or previous state is added or removed.
/// </summary>
public class RenderExitNodeButtonSystem : IMultiReactiveSystem, IReactiveExecuteSystem, IEnsureComponents
{
    public TriggerOnEvent[] triggers { get { return new[] { WorldMatcher.TimerNodeState.OnEntityAdded(), WorldMatcher.PreviousTimerNodeState.OnEntityAddedOrRemoved() }; } }
    public IMatcher ensureComponents { get { return Matcher.AllOf(WorldMatcher.WorldNodeButtonLink, WorldMatcher.TimerNodeState, WorldMatcher.ExitNode); } }

    public void Execute(List<Entity> entities)
    {
        foreach (var e in entities)
        {
            // Previous state wins while present, so the old state stays visible until it is
            // removed.
            var state = e.hasPreviousTimerNodeState ? e.previousTimerNodeState.state : e.timerNodeState.nodeState.current;
			var instance = e.worldNodeButtonLink.instance as ExitNodeButton;
			if (instance != null)
			{
				instance.SetState(state, true);
			}
        }
    }
}
