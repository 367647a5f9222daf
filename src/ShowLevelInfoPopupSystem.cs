/*
 * World map animation flow step after a won level: the camera goes to the level the win opened (of
 * several, the one with the highest priority) and opens its level info popup; the flow waits until
 * the player has closed the popups.
 */
using System.Collections;
using System.Linq;
using Entitas;

public class ShowLevelInfoPopupSystem : AWorldMapAnimationRoutineSystem
{
	public ShowLevelInfoPopupSystem(Pool metaPool) : base(metaPool)
	{
	}

	public override WorldMapAnimationState animationStep => WorldMapAnimationState.ShowLevelInfoPopup;

	protected override IEnumerator Play()
	{
		var gameSession = WonGameSession();
		if (gameSession == null || !GotNextNodeIds())
		{
			yield break;
		}

		var nextLevel = worldPool.GetEntities(Matcher.AllOf(WorldMatcher.LevelNode, WorldMatcher.LevelNodeState, WorldMatcher.WorldNodeButtonLink))
			.Where(e => gameSession.nextNodeIds.Contains(e.levelNode.instance.nodeId) && !e.isLevelNodeHidden
			            && e.levelNodeState.nodeState.current == LevelNodeState.States.Unlocked)
			.OrderByDescending(e => e.levelNode.instance.priority)
			.FirstOrDefault();
		if (nextLevel == null)
		{
			yield break;
		}

		yield return FocusCamera(nextLevel.worldNodeButtonLink.instance, new CameraFocusOptions
		{
			showLevelInfoPopup = true,
			gameSessionSourceEvent = GameSessionSourceEvent.Automatic
		});
		while (metaPool.GetEntities(MetaMatcher.UIScreen).Any(e => e.uIScreen.instance != null && e.uIScreen.instance.isPopup))
		{
			yield return null;
		}
	}
}
