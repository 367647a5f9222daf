/*
 * Reactive system triggered whenever a State component is added. It reads the pool's current
 * possible moves, falling back to an empty array when none are stored.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;

public class FindPossibleMovesSystem : ISetPool, IReactiveSystem {
  Pool _pool;

  public TriggerOnEvent trigger {
    get { return CoreMatcher.State.OnEntityAdded(); }
  }

  public void SetPool(Pool pool) {
    this._pool = pool;
  }

  public void Execute(List<Entity> entities) {
    var hasMoves = _pool.hasPossibleMoves;

    var possibleMoves = hasMoves ? _pool.possibleMoves.moves : (new PossibleMove[] { });
  }
}
