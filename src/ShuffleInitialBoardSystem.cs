/*
 * Initialization system that, when given a shuffler, shuffles the starting board aiming for at
 * least MIN_POSSIBLE_MOVES moves and stores the moves found afterwards in the pool. It then flags
 * every positioned entity as an initial spawn.
 */
using NLog;
using Entitas;

public class ShuffleInitialBoardSystem : ISetPool, IInitializeSystem {
  const int MIN_POSSIBLE_MOVES = 2;
  Pool _pool;
  readonly GameBoardShuffler _shuffler;

  public ShuffleInitialBoardSystem(GameBoardShuffler shuffler) {
    _shuffler = shuffler;
  }

  public void SetPool(Pool pool) {
    this._pool = pool;
  }

  public void Initialize() {
    if (_shuffler != null) {
      var result = this._shuffler.Shuffle(_pool, MIN_POSSIBLE_MOVES, true, false);

      // Impossible and OutOfTries only log; the moves are still computed and stored from whatever
      // board resulted.
      if (result == GameBoardShuffler.ShuffleResult.Impossible)
      {
        Log.Error("Impossible to shuffle level (could be too small or have pre-placed gems which form a match)");
      } else if (result == GameBoardShuffler.ShuffleResult.OutOfTries)
      {
        Log.Warn("Out of tries for initial board shuffle. There might be matches on the board or there might be no match possible.");
      }

      var possibleMoves = PossibleMoveFinder.FindPossibleMoves(_pool);
      _pool.ReplacePossibleMoves(possibleMoves);
    }

    // This marking runs even without a shuffler.
    var entitiesWithPosition = _pool.GetEntities(CoreMatcher.GridPosition);
    foreach(var e in entitiesWithPosition){
      e.isInitialSpawn = true;
    }

  }
}
