/*
 * World map animation flow step after a won level: when an item the level gave completes what a
 * node of this map still needs (a mission's costs are now all held), the camera goes to that node
 * and opens its popup, so the player can spend the items there.
 */
using System.Collections;
using System.Linq;
using Entitas;

public class FocusFinishedWorldNodeWithItemSystem : AWorldMapAnimationRoutineSystem
{
	public FocusFinishedWorldNodeWithItemSystem(Pool metaPool) : base(metaPool)
	{
	}

	public override WorldMapAnimationState animationStep => WorldMapAnimationState.FocusFinishedWorldNodeWithItem;

	protected override IEnumerator Play()
	{
		var gameSession = WonGameSession();
		if (gameSession == null || !GotRewards())
		{
			yield break;
		}

		var items = gameSession.rewards.Keys.Where(r => r.IsItemResource()).ToArray();
		var missions = worldPool.GetEntities(Matcher.AllOf(WorldMatcher.Mission).NoneOf(WorldMatcher.MissionRetained))
			.Where(e => e.mission.costs != null && e.mission.costs.Keys.Any(items.Contains) && metaPool.HasResources(e.mission.costs));
		var nodeEntity = missions
			.Select(m => worldPool.GetEntities(WorldMatcher.WorldNodeButtonLink).FirstOrDefault(e => e.GetWorldNode().nodeId == m.mission.observedWorldNodeId))
			.FirstOrDefault(e => e != null);
		if (nodeEntity != null)
		{
			yield return FocusCamera(nodeEntity.worldNodeButtonLink.instance, new CameraFocusOptions());
		}
	}
}
