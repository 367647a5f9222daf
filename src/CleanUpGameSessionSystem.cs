/*
 * World map animation flow step: the closed game session the map came back to has been shown, so
 * it is dropped; later flows and missions then see no level just played.
 */
using System.Collections;
using Entitas;

public class CleanUpGameSessionSystem : AWorldMapAnimationRoutineSystem
{
	public CleanUpGameSessionSystem(Pool metaPool) : base(metaPool)
	{
	}

	public override WorldMapAnimationState animationStep => WorldMapAnimationState.CleanUpGameSession;

	protected override IEnumerator Play()
	{
		if (metaPool.hasGameSession && metaPool.gameSession.state == GameSessionState.Close)
		{
			metaPool.RemoveGameSession();
		}
		yield break;
	}
}
