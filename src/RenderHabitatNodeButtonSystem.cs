/*
 * Pushes habitat node state, including upgrade level, to the entity's HabitatNodeButton when state
 * is added or previous state is added or removed.
 */
using System.Collections.Generic;
using Entitas;

public class RenderHabitatNodeButtonSystem : IMultiReactiveSystem, IReactiveExecuteSystem, IEnsureComponents
{
    public TriggerOnEvent[] triggers { get { return new[] { 
            WorldMatcher.HabitatNodeState.OnEntityAdded(), 
            WorldMatcher.PreviousHabitatNodeState.OnEntityAddedOrRemoved() 
        }; } }
    public IMatcher ensureComponents { get { return Matcher.AllOf(WorldMatcher.WorldNodeButtonLink, 
            WorldMatcher.HabitatNodeState); } }

    public void Execute(List<Entity> entities)
    {
        foreach (var e in entities)
        {
            // Previous state wins while present, so both its state and its upgrade level are shown
            // until it is removed.
            var state = e.hasPreviousHabitatNodeState ? e.previousHabitatNodeState.nodeState : e.habitatNodeState.nodeState;
			var instance = e.worldNodeButtonLink.instance as HabitatNodeButton;
			if (instance != null)
			{
				instance.SetState(state.current, state.upgradeLevel, true);
			}
        }
    }
}
