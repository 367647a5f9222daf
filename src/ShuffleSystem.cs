/*
 * Whenever PossibleMoves is added, shuffles the board if no move is left, or, before the first
 * move, if no moves were computed yet. A shuffle that is Impossible or OutOfTries ends the game
 * with NoMovePossible; otherwise board contexts are invalidated and possible moves recomputed for
 * the new layout.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;


public class ShuffleSystem : ISetPool, IReactiveSystem, IClearReactiveSystem
{
    private readonly GameBoardShuffler _shuffler;

    private Pool _pool;

    public ShuffleSystem(GameBoardShuffler shuffler)
    {
        _shuffler = shuffler;
    }

    /// <summary>
    /// Without an injected shuffler a default GameBoardShuffler is used; its Shuffle is virtual, so
    /// a subclass can replace it.
    /// </summary>
    public ShuffleSystem() : this(new GameBoardShuffler()) { }

    public TriggerOnEvent trigger { get { return CoreMatcher.PossibleMoves.OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        if (_pool.hasGameOver)
        {
            return;
        }
        if ((_pool.hasPossibleMoves && _pool.possibleMoves.moves.Length == 0) || (!_pool.hasPossibleMoves && _pool.movesCount.made == 0))
        {
            Debug.Log("Shuffling");
            // With no moves made yet this is an initial, untracked shuffle; afterwards it is a
            // regular shuffle that is tracked.
            var result = _shuffler.Shuffle(_pool, minPossibleMoves: 1, isInitialBoardShuffle: _pool.movesCount.made == 0, trackShuffling: _pool.movesCount.made != 0);
            if (result == GameBoardShuffler.ShuffleResult.Impossible || result == GameBoardShuffler.ShuffleResult.OutOfTries)
            {
                _pool.SetGameOver(Outcome.NoMovePossible);
                return;
            }
            _pool.InvalidateBoardContexts();
            _pool.ReplacePossibleMoves(PossibleMoveFinder.FindPossibleMoves(_pool));
        }
    }
}
