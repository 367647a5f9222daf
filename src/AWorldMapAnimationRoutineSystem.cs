/*
 * Base of the world map animation flow's steps that play over frames. Execute starts Play as a
 * coroutine; it begins one frame later and only if the step is still at the front of the flow, so
 * every system watching the flow (the tutorial ones run before the steps) has seen the step first,
 * and a tutorial that took the flow over in the meantime is not overrun. When Play ends, the step
 * is finished and the next one comes to the front.
 */
using System.Collections;
using Entitas;
using Promises;

public abstract class AWorldMapAnimationRoutineSystem : AWorldMapAnimationStepSystem
{
	protected AWorldMapAnimationRoutineSystem(Pool metaPool) : base(metaPool)
	{
	}

	public override void Execute()
	{
		Promise.WithCoroutine<object>(Run);
	}

	private IEnumerator Run()
	{
		yield return null;
		var flow = worldPool.hasWorldMapAnimationState ? worldPool.worldMapAnimationState.queue : null;
		if (flow == null || flow.Count == 0 || flow.Peek() != animationStep)
		{
			yield break;
		}
		yield return Play();
		ProcessAnimationState();
	}

	protected abstract IEnumerator Play();

	/// <summary>
	/// Moves the map camera to the button (the options may open its popup when it arrives) and waits
	/// until it got there.
	/// </summary>
	protected IEnumerator FocusCamera(WorldNodeButton button, CameraFocusOptions options = null)
	{
		worldPool.ReplaceCameraFocus(button, 0f, WorldMapCameraController.DEFAULT_PAN_TIME, options);
		while (worldPool.hasCameraController && worldPool.cameraController.controller.isAnimating)
		{
			yield return null;
		}
	}

	/// <summary>
	/// The game session the map came back from, when it was won.
	/// </summary>
	protected GameSessionComponent WonGameSession()
	{
		var gameSession = metaPool.hasGameSession ? metaPool.gameSession : null;
		return gameSession != null && gameSession.result != null && gameSession.result.outcome == Outcome.Won ? gameSession : null;
	}
}
