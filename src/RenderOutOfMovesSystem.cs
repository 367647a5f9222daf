/*
 * Offers extra moves when the player runs out of moves before the level is over: opens the
 * out-of-moves popup, whose controller either buys moves (clearing OutOfMoves) or gives up (setting
 * GameOver with Outcome.OutOfMoves).
 */
using System.Collections.Generic;
using Entitas;

public class RenderOutOfMovesSystem : ISetPool, IReactiveSystem
{
    Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.OutOfMoves.OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        if (_pool.isOutOfMoves && !_pool.hasGameOver)
        {
            UIScreenLoader.Load("Generated/UIScreens/OutOfMovesPopup");
        }
    }
}
