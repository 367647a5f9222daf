/*
 * World map animation flow step after a won level: the camera goes to the level's node, and the
 * node drops the state it had before the level (kept so far to show the old look), so its button
 * turns to the won look.
 */
using System.Collections;
using System.Linq;
using Entitas;

public class ShowLevelNodeWonAnimationSystem : AWorldMapAnimationRoutineSystem
{
	public ShowLevelNodeWonAnimationSystem(Pool metaPool) : base(metaPool)
	{
	}

	public override WorldMapAnimationState animationStep => WorldMapAnimationState.ShowLevelNodeWonAnimation;

	protected override IEnumerator Play()
	{
		var gameSession = WonGameSession();
		var levelNodeEntity = gameSession == null ? null : worldPool.GetEntities(WorldMatcher.LevelNode)
			.FirstOrDefault(e => e.levelNode.instance.nodeId == gameSession.levelNode.nodeId && e.hasWorldNodeButtonLink);
		if (levelNodeEntity == null)
		{
			yield break;
		}

		yield return FocusCamera(levelNodeEntity.worldNodeButtonLink.instance);
		if (levelNodeEntity.hasPreviousLevelNodeState)
		{
			levelNodeEntity.RemovePreviousLevelNodeState();
		}
	}
}
