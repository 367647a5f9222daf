/*
 * First step of the world map animation flow. StartFlow puts the whole flow, every step in order,
 * into the World pool (the map does so each time it becomes active); the step itself marks the
 * flow as running, which holds the map's input until FinishWorldMapAnimationFlowSystem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class StartWorldMapAnimationFlowSystem : AWorldMapAnimationRoutineSystem
{
	public StartWorldMapAnimationFlowSystem(Pool metaPool) : base(metaPool)
	{
	}

	public override WorldMapAnimationState animationStep => WorldMapAnimationState.StartWorldMapAnimationFlow;

	public static void StartFlow(Pool worldPool)
	{
		var steps = Enum.GetValues(typeof(WorldMapAnimationState)).Cast<WorldMapAnimationState>();
		worldPool.ReplaceWorldMapAnimationState(new Queue<WorldMapAnimationState>(steps));
	}

	protected override IEnumerator Play()
	{
		worldPool.isAnimationFlowRunning = true;
		yield break;
	}
}
