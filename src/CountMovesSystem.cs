/*
 * Keeps the moves counter in the pool. Initialize sets the maximum with zero moves made. Each
 * Execute triggered by new Swap components adds one move for the whole batch, unless some entity
 * has UndoSwap, so an undone swap isn't counted.
 */
using System.Collections.Generic;
using Entitas;


public class CountMovesSystem : ISetPool, IInitializeSystem, IReactiveSystem
{
    private readonly int _maxMoves;
    private Pool _pool;
    private Group _undoSwaps;

    public CountMovesSystem(int maxMoves)
    {
        _maxMoves = maxMoves;
    }

    public TriggerOnEvent trigger { get {return CoreMatcher.Swap.OnEntityAdded();} }
    

    public void SetPool(Pool pool)
    {
        _pool = pool;
        _undoSwaps = _pool.GetGroup(CoreMatcher.UndoSwap);
    }

    public void Initialize()
    {
        _pool.SetMovesCount(_maxMoves,0);
    }

    public void Execute(List<Entity> entities)
    {
        var undoingSwaps = _undoSwaps.GetEntities().Length > 0;
        if(!undoingSwaps)
        {
            var moves = _pool.movesCount.made+1;
            _pool.ReplaceMovesCount(_pool.movesCount.max, moves);
        }
    }
}
