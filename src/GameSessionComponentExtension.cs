/*
 * Changes only the session state. It replaces the whole game session component, copying every
 * other field from the current one, so a session component must already exist.
 */
using Entitas;

public static class GameSessionComponentExtension
{
	public static void ReplaceGameSessionState(
		this Pool pool,
		GameSessionState state)
    {
        var gameSessionComponent = pool.gameSession;
		pool.ReplaceGameSession(
			state,
			gameSessionComponent.level,
			gameSessionComponent.levelNode,
			gameSessionComponent.companions,
            gameSessionComponent.trappedCompanions,
			gameSessionComponent.result,
			gameSessionComponent.nextNodeIds,
			gameSessionComponent.rewards,
            gameSessionComponent.previousLevelNodeState,
			gameSessionComponent.seed,
			gameSessionComponent.source
		);
	}
}
