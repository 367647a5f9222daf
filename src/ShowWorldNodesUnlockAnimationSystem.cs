/*
 * World map animation flow step: the nodes still showing the state they had before (a won level's
 * next nodes, a newly unlocked start node) drop that state, so their buttons play the change to
 * their current state; a timer node's state that a tutorial holds (locked) stays until it lets go.
 */
using System.Collections;
using System.Linq;
using Entitas;

public class ShowWorldNodesUnlockAnimationSystem : AWorldMapAnimationRoutineSystem
{
	public ShowWorldNodesUnlockAnimationSystem(Pool metaPool) : base(metaPool)
	{
	}

	public override WorldMapAnimationState animationStep => WorldMapAnimationState.ShowWorldNodesUnlockAnimation;

	protected override IEnumerator Play()
	{
		foreach (var e in worldPool.GetEntities(WorldMatcher.PreviousLevelNodeState))
		{
			e.RemovePreviousLevelNodeState();
		}
		foreach (var e in worldPool.GetEntities(WorldMatcher.PreviousTimerNodeState).Where(n => !n.previousTimerNodeState.locked))
		{
			e.RemovePreviousTimerNodeState();
		}
		foreach (var e in worldPool.GetEntities(WorldMatcher.PreviousHabitatNodeState))
		{
			e.RemovePreviousHabitatNodeState();
		}
		yield break;
	}
}
