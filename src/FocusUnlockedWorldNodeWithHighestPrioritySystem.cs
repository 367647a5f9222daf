/*
 * World map animation flow step: of the nodes that are unlocked now but were locked before (the
 * ones a won level opened, or the start node of a new map), the camera goes to the one with the
 * highest priority.
 */
using System.Collections;
using System.Linq;
using Entitas;

public class FocusUnlockedWorldNodeWithHighestPrioritySystem : AWorldMapAnimationRoutineSystem
{
	public FocusUnlockedWorldNodeWithHighestPrioritySystem(Pool metaPool) : base(metaPool)
	{
	}

	public override WorldMapAnimationState animationStep => WorldMapAnimationState.FocusUnlockedWorldNodeWithHighestPriority;

	protected override IEnumerator Play()
	{
		var nodeEntity = worldPool.GetEntities(WorldMatcher.WorldNodeButtonLink)
			.Where(e => !e.isLevelNodeHidden && e.IsUnlockedWorldNode(false) && !e.IsUnlockedWorldNode())
			.OrderByDescending(e => e.GetWorldNode().priority)
			.FirstOrDefault();
		if (nodeEntity != null)
		{
			yield return FocusCamera(nodeEntity.worldNodeButtonLink.instance);
		}
	}
}
