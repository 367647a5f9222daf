/*
 * Adjusts lives in the meta pool: the first move made costs one life and a win gives one back.
 * Once a game over exists, move counts no longer change lives, and a lost game adds nothing.
 */
using Entitas;
using System.Collections.Generic;

public class UpdateLivesSystem : ISetPool, IMultiReactiveSystem
{

    Pool _corePool;
    readonly Pool _metaPool;

    public UpdateLivesSystem(Pool metaPool)
    {
        _metaPool = metaPool;
    }

    public Entitas.TriggerOnEvent[] triggers
    {
        get { return new[] { CoreMatcher.MovesCount.OnEntityAdded(), CoreMatcher.GameOver.OnEntityAdded() }; }
    }

    public void SetPool(Pool pool)
    {
        _corePool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        if (_corePool.hasGameOver)
        {
			if (_corePool.gameOver.outcome == Outcome.Won) {
				_metaPool.AddLivesDelta (1);
			}
        } else if (_corePool.hasMovesCount && _corePool.movesCount.made == 1)
        {
            _metaPool.AddLivesDelta(-1);
        }
    }
}
