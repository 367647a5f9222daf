/*
 * Initialization system that writes its level into the pool and then has GameBoardConverter turn
 * that level into board entities, using the given piece definitions and the optional companions,
 * which may be null.
 */
using Entitas;

public class CreateGameBoardSystem : ISetPool, IInitializeSystem {
  Pool _pool;
  readonly Level _level;
  readonly PieceDefinitionsMap _map;
  CompanionType[] _companions;

  public CreateGameBoardSystem(Level level, PieceDefinitionsMap map, CompanionType[] companions = null) {
    _companions = companions;
    _level = level;
    _map = map;
  }

  public void SetPool(Pool pool) {
    this._pool = pool;
  }

  public void Initialize() {
    _pool.ReplaceLevel(_level);
    var converter = new GameBoardConverter(_map, _pool, _companions);
    converter.LevelToEntities(_level);
  }
}
