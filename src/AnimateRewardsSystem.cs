/*
 * World map animation flow step after a won level: each item the level gave that a mission of the
 * task slider needs flies, one piece at a time, from the level's node into that mission's panel.
 * The inventory shows the items as not yet there until each piece has landed.
 */
using System.Collections;
using System.Linq;
using Entitas;

public class AnimateRewardsSystem : AWorldMapAnimationRoutineSystem
{
	public AnimateRewardsSystem(Pool metaPool) : base(metaPool)
	{
	}

	public override WorldMapAnimationState animationStep => WorldMapAnimationState.AnimateRewards;

	protected override IEnumerator Play()
	{
		var gameSession = WonGameSession();
		var levelNodeEntity = gameSession == null || !GotRewards() || !worldPool.hasMissionSlider ? null : worldPool
			.GetEntities(WorldMatcher.LevelNode)
			.FirstOrDefault(e => e.levelNode.instance.nodeId == gameSession.levelNode.nodeId && e.hasWorldNodeButtonLink);
		if (levelNodeEntity == null)
		{
			yield break;
		}

		var missionSlider = worldPool.missionSlider.controller;
		var missions = worldPool.GetEntities(Matcher.AllOf(WorldMatcher.Mission).NoneOf(WorldMatcher.MissionRetained));
		foreach (var reward in gameSession.rewards.Where(r => r.Key.IsItemResource()))
		{
			var missionEntity = missions.FirstOrDefault(e => e.mission.costs != null && e.mission.costs.ContainsKey(reward.Key)
				&& missionSlider.GetWorldMissionPanelController(e.mission) != null);
			if (missionEntity == null)
			{
				continue;
			}

			metaPool.AddResourceModification(reward.Key, -reward.Value);
			for (var i = 0; i < reward.Value; i++)
			{
				var itemAnimation = UIScreenLoader.Load<ItemAnimationController>("Generated/UIScreens/ItemAnimation");
				itemAnimation.Setup(levelNodeEntity.worldNodeButtonLink.instance.transform.position, reward.Key, missionEntity.mission);
				yield return itemAnimation.AnimationRoutine();
			}
		}
	}
}
