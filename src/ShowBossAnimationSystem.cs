/*
 * World map animation flow step after a level won for the first time: a map boss guarding that
 * level moves on, or leaves when all its levels are won, and the flow waits for its animation.
 */
using System.Collections;
using System.Linq;
using Entitas;

public class ShowBossAnimationSystem : AWorldMapAnimationRoutineSystem
{
	public ShowBossAnimationSystem(Pool metaPool) : base(metaPool)
	{
	}

	public override WorldMapAnimationState animationStep => WorldMapAnimationState.ShowBossAnimation;

	protected override IEnumerator Play()
	{
		var gameSession = WonGameSession();
		if (gameSession == null || gameSession.previousLevelNodeState.current == LevelNodeState.States.Won)
		{
			yield break;
		}

		var bosses = worldPool.GetEntities(WorldMatcher.WorldMapBoss)
			.Select(e => e.worldMapBoss.controller)
			.Where(boss => boss != null && boss.HasLevelNodeId(gameSession.levelNode.nodeId))
			.ToArray();
		foreach (var boss in bosses)
		{
			var finished = false;
			System.Action onFinished = () => finished = true;
			boss.onAnimationFinished += onFinished;
			boss.UpdateState(checkPreviousLevelNodeState: false, playTransition: true);
			while (!finished && boss != null)
			{
				yield return null;
			}
			if (boss != null)
			{
				boss.onAnimationFinished -= onFinished;
			}
		}
	}
}
