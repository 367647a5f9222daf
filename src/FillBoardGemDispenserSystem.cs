/*
 * Initialization system that builds the board fill dispenser from the current level's weights and
 * the global definition map. It attaches an optional tutorial dispenser and an optional bring-down
 * dispenser, then stores the result in the pool. It reads pool.level, so the level must already be
 * set when it runs.
 */
using Entitas;

public class FillBoardGemDispenserSystem : ISetPool, IInitializeSystem {
  Pool _pool;

  public void SetPool(Pool pool) {
    this._pool = pool;
  }

  public void Initialize() {
    var level = this._pool.level.instance;
    var bgDispenser = new FillBoardGemDispenser(
      this._pool,
      level.colorWeights,
      level.movableBlockerWeights,
      level.colorBlobWeights,
      level.randomColorBlobWeights,
      Definitions.map
    );

    // Either factory can return null when its condition is not met, and that null is passed to
    // AddDispenser as is.
    bgDispenser.AddDispenser(CreateTutorialDispenser(level));
    bgDispenser.AddDispenser(CreateBringdownDispenser(this._pool));

    this._pool.ReplaceFillBoardDispenser(bgDispenser);
  }

  static IFillBoardDispenser CreateTutorialDispenser(Level level) {
    TutorialDispenser tutorialDispenser = null;

    // A tutorial dispenser exists only when the level has a non-empty predefinedFills string.
    if (!string.IsNullOrEmpty(level.predefinedFills)) {
      tutorialDispenser = new TutorialDispenser(
        Definitions.map,
        level.predefinedFills,
        level.columns
      );
    }

    return tutorialDispenser;
  }

  static IFillBoardDispenser CreateBringdownDispenser(Pool corePool) {
    BringDownDispenser bringDownDispenser = null;

    var coreLevel = corePool.level.instance;

    if (coreLevel.objective != null &&
      coreLevel.objective.type == ObjectiveType.BringDown) {

      var blockerDefinition =
        Definitions.map.GameBoardElementDefinitionForSymbol(
          'd',
          DefinitionLayer.Gems
        );

      bringDownDispenser = new BringDownDispenser(
        corePool,
        GameRandom.core,
        blockerDefinition
      );

      // The cast assumes every BringDown objective is a BringDownCollectObjective; any other type
      // throws InvalidCastException.
      var typedObjective = (BringDownCollectObjective)coreLevel.objective;

      bringDownDispenser.atLeast = typedObjective.atLeast;
      bringDownDispenser.atMost = typedObjective.atMost;
      bringDownDispenser.spawnProbability = typedObjective.spawnProbability;
      bringDownDispenser.spawnableColumns = typedObjective.spawnableColumns;
    }

    return bringDownDispenser;
  }
}
