/*
 * Reacts when a level node state is added to an entity; the ensured matcher passes Execute only
 * entities that also have a node button link.
 */
using Entitas;
using System.Collections.Generic;

public class RenderLevelNodeButtonSystem : IReactiveSystem, IEnsureComponents
{
	public RenderLevelNodeButtonSystem()
	{

	}

	public TriggerOnEvent trigger { get { return WorldMatcher.LevelNodeState.OnEntityAdded(); } }

	public IMatcher ensureComponents { get { return WorldMatcher.WorldNodeButtonLink; } }

	public void Execute(List<Entity> entities)
	{
	}
}
