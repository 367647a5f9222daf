/*
 * Ends the level for the meta game. When the core pool gets its GameOver (an objective reached,
 * moves given up, the level quit, no move left), the objective's result for that outcome goes into
 * the game session: the score counts only for Outcome.Won. GameSessionSystem then saves a won
 * level's rewards and progress and closes the session. A level ends once, so a later replaced
 * GameOver changes nothing.
 */
using System.Collections.Generic;
using Entitas;

public class GameOverSystem : ISetPool, IReactiveSystem
{
    readonly Entity _gameSessionEntity;
    Pool _pool;
    bool _resultWritten;

    public GameOverSystem(Entity gameSessionEntity)
    {
        _gameSessionEntity = gameSessionEntity;
    }

    public TriggerOnEvent trigger { get { return CoreMatcher.GameOver.OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        if (_resultWritten || !_pool.hasGameOver)
        {
            return;
        }
        _resultWritten = true;

        var session = _gameSessionEntity.gameSession;
        var result = session.level.objective.GetObjectiveResult(_pool, _pool.gameOver.outcome);
        _gameSessionEntity.ReplaceGameSession(session.state, session.level, session.levelNode, session.companions,
            session.trappedCompanions, result, session.nextNodeIds, session.rewards, session.previousLevelNodeState,
            session.seed, session.source);
    }
}
