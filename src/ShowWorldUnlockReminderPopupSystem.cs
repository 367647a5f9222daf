/*
 * World map animation flow step: when the map was asked to remind of the next world
 * (ShowWorldUnlockReminder), the reminder popup shows what this world's exit still costs, and the
 * flow waits until it is closed.
 */
using System.Collections;
using System.Linq;
using Entitas;

public class ShowWorldUnlockReminderPopupSystem : AWorldMapAnimationRoutineSystem
{
	public ShowWorldUnlockReminderPopupSystem(Pool metaPool) : base(metaPool)
	{
	}

	public override WorldMapAnimationState animationStep => WorldMapAnimationState.ShowWorldUnlockReminderPopup;

	protected override IEnumerator Play()
	{
		if (!worldPool.isShowWorldUnlockReminder)
		{
			yield break;
		}
		worldPool.isShowWorldUnlockReminder = false;

		var exitMission = worldPool.GetEntities(WorldMatcher.Mission).FirstOrDefault(e => e.mission.type == MissionType.FinishExitNode);
		if (exitMission == null)
		{
			yield break;
		}

		var closed = false;
		var popup = UIScreenLoader.Load<WorldReminderController>(ContentConstants.UI_SCREEN_PATH + "/WorldReminder");
		popup.onClose += () => closed = true;
		popup.Setup(exitMission.mission);
		while (!closed)
		{
			yield return null;
		}
	}
}
