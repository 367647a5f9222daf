/*
 * World map animation flow step: when the task slider has missions to bring in or finished ones to
 * take out, it opens on the missions, and the flow waits until it has played each of them.
 */
using System.Collections;
using Entitas;

public class ShowMissionSliderSystem : AWorldMapAnimationRoutineSystem
{
	public ShowMissionSliderSystem(Pool metaPool) : base(metaPool)
	{
	}

	public override WorldMapAnimationState animationStep => WorldMapAnimationState.ShowMissionSlider;

	protected override IEnumerator Play()
	{
		if (!worldPool.hasMissionSlider || worldPool.missionSlider.controller.GetChanges() == 0)
		{
			yield break;
		}

		var missionSlider = worldPool.missionSlider.controller;
		worldPool.CreateEntity().AddSliderAction((int)SliderCategory.Missions, true);
		while (missionSlider != null && (missionSlider.GetChanges() > 0 || missionSlider.isAnimating))
		{
			yield return null;
		}
	}
}
