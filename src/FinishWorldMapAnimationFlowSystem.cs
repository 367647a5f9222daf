/*
 * Last step of the world map animation flow: the flow stops running and the map takes input again.
 */
using System.Collections;
using Entitas;

public class FinishWorldMapAnimationFlowSystem : AWorldMapAnimationRoutineSystem
{
	public FinishWorldMapAnimationFlowSystem(Pool metaPool) : base(metaPool)
	{
	}

	public override WorldMapAnimationState animationStep => WorldMapAnimationState.FinishWorldMapAnimationFlow;

	protected override IEnumerator Play()
	{
		worldPool.isAnimationFlowRunning = false;
		yield break;
	}
}
