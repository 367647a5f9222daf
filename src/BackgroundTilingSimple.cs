/*
 * Decides for each board cell whether a plain background tile, an inner filler tile or nothing is
 * drawn, then creates those sprites. GameBoardSimpleFilling flood-fills from every NoBackground
 * cell across neighbouring cells whose entity has BackgroundFillContiguous. A region that reaches
 * the grid edge is left Empty, an enclosed region becomes Grass, and cells holding no such entity
 * stay Default. CreateGameBoardBackgroundSystem runs BackgroundTilingSimple once at
 * initialization, and BackgroundTilingSimple turns the value array into SpriteRenderer objects.
 */
using UnityEngine;
using Entitas;

public static class GameBoardSimpleFilling {
  /// <summary>
  /// These are the values stored in the render array. 0 is also what a new int array holds, so any
  /// cell the fill never writes reads as Default.
  /// </summary>
  public static int Default = 0;
  public static int Empty = 1;
  public static int Grass = 2;

  public static int[,] GetRenderValues(Pool pool) {
    return RenderValuesForNoBackgrounds(pool);
  }

  static int[,] RenderValuesForNoBackgrounds(Pool pool) {
    // The base grid keeps only entities with NoBackground, so a cell's entity is null wherever no
    // such entity sits.
    var grid = Grid.CreateGridForEntireBoard(
      pool.GetEntities(CoreMatcher.GridPosition),
      pool.level.instance,
      GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier
    ).GetBaseGrid(CoreMatcher.NoBackground);

    var noBackgroundEntities = grid.ToArray();
    var positions = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(noBackgroundEntities, e => e.gridPosition.position));

    var width = grid.grid.Width;
    var height = grid.grid.Height;

    var renderValues = new int[width,height];
    // visited is shared across all starting positions, so each cell is handled by at most one
    // fill. Starting at a position already claimed by an earlier region gives an empty fill that
    // writes nothing.
    var visited = new System.Collections.Generic.HashSet<IntVector2>();
    var stack = new System.Collections.Generic.Stack<IntVector2>();

    foreach (var position in positions) {
      stack.Clear();
      FindAttachedEmpties(position, grid, stack, visited, renderValues);
    }

    return renderValues;
  }

  static void FindAttachedEmpties(IntVector2 position, FlatGrid flatGrid, System.Collections.Generic.Stack<IntVector2> stack, System.Collections.Generic.HashSet<IntVector2> visited, int[,] renderValues) {
    var width = flatGrid.grid.Width;
    var height = flatGrid.grid.Height;

    var filling = new System.Collections.Generic.List<IntVector2>();

    stack.Push(position);

    var touchesEdge = false;

    while (stack.Count > 0) {
      var currentPosition = stack.Pop();

      var x = currentPosition.x;
      var y = currentPosition.y;

      // The visited and bounds checks run before the entity lookup, so out-of-range neighbours
      // pushed below are dropped here. A null entity is marked visited but stops the spread and
      // leaves its cell at Default.
      if (!visited.Contains(currentPosition) && IsWithinBounds(flatGrid, x, y)) {
        visited.Add(currentPosition);
        var entity = GetEntity(flatGrid, currentPosition);

        if (entity != null) {
          // A NoBackground cell without BackgroundFillContiguous is drawn as Empty on its own and
          // does not spread further.
          if (!entity.hasBackgroundFillContiguous) {
            renderValues[x, y] = GameBoardSimpleFilling.Empty;
            continue;
          }

          filling.Add(currentPosition);

          // One edge cell anywhere in the region is enough. For example, an enclosed 2x2 block in
          // a 9x9 grid with no cell at x or y of 0 or 8 becomes Grass, but if any member sits in
          // column 0 the whole block becomes Empty.
          if (!touchesEdge && IsEdgePosition(width, height, x, y)) {
            touchesEdge = true;
          }

          stack.Push(currentPosition + IntVector2.up);
          stack.Push(currentPosition + IntVector2.down);
          stack.Push(currentPosition + IntVector2.left);
          stack.Push(currentPosition + IntVector2.right);
        }
      }
    }

    // Region values are written only after the whole region is known, because touchesEdge can flip
    // on its last cell.
    foreach (var fillingPosition in filling) {
      renderValues[fillingPosition.x, fillingPosition.y] =  !touchesEdge ? GameBoardSimpleFilling.Grass : GameBoardSimpleFilling.Empty;
    }
  }

  static Entitas.Entity GetEntity(FlatGrid flatGrid, IntVector2 position) {
    var maybeLocal = flatGrid.grid.GlobalToLocal(position);
    return flatGrid[maybeLocal.Value];
  }

  static bool IsWithinBounds(FlatGrid flatGrid, int x, int y) {
    // A null result from CreateLocalPosition means the coordinates fall outside the grid.
    var hasLocal = flatGrid.grid.CreateLocalPosition(x, y);

    if (hasLocal == null) {
      return false;
    } else {
      return true;
    }
  }

  static bool IsEdgePosition(int width, int height, int x, int y) {
    // width and height are the grid's own dimensions, so positions are compared against 0 and the
    // last row and column.
    return x == width - 1 || x == 0 || y == height - 1 || y == 0;
  }

  static bool HasEntityWithNoBackgroundComponent(FlatGrid flatGrid, IntVector2 position) {
    var maybeLocal = flatGrid.grid.GlobalToLocal(position);

    return flatGrid[maybeLocal.Value] != null;
  }
}

public class CreateGameBoardBackgroundSystem : ISetPool, IInitializeSystem {
  Pool _pool;

  public void SetPool(Pool pool) {
    this._pool = pool;
  }

  public void Initialize() {
    var backgroundTiling = new BackgroundTilingSimple();
    backgroundTiling.Initialize(this._pool);
  }
}

public class BackgroundTilingSimple {
  Pool _pool;

  public void Initialize(Pool pool) {
    this._pool = pool;
    var renderValues = GameBoardSimpleFilling.GetRenderValues(this._pool);

    CreateGameObjectsFromTileValues(renderValues);
  }

  void CreateGameObjectsFromTileValues(int[,] renderValues) {
    var parent = this._pool.gameboardView.backgroundBackTilesContainer.transform;

    var w = renderValues.GetLength(0);
    var h = renderValues.GetLength(1);

    for (int x = 0; x < w; x++) {
      for (int y = 0; y < h; y++) {
        var renderValue = renderValues[x,y];

        CreateGameObjectWithSprite(parent, x, y, renderValue);
      }
    }
  }

  void CreateGameObjectWithSprite(Transform parent, int x, int y, int renderValue) {

    // Empty cells get no object at all, leaving that slot unrendered.
    if (renderValue == GameBoardSimpleFilling.Empty) {
      return;
    }

    var path = "";

    if (renderValue == GameBoardSimpleFilling.Grass) {
      path = "assets/assetbundlesources/coregame/sprites/pieces/gameboardbackgroundtileempty.png";
    } else {
      path = "assets/assetbundlesources/coregame/sprites/pieces/gameboardbackgroundtile.png";
    }

    var sprite = Assets.Instantiate<Sprite>(path);

    var go = new GameObject(sprite.name);
    go.transform.position = new Vector3(x, y);

    var spriteRenderer = go.AddComponent<SpriteRenderer>();
    go.ApplyMaskMaterial();

    spriteRenderer.sprite = sprite;
    spriteRenderer.sortingLayerName = "GameboardTileBackground";

    // Grass tiles sort at 110, above the default tiles at 100 in the same sorting layer.
    spriteRenderer.sortingOrder =   renderValue == GameBoardSimpleFilling.Grass ? 110 : 100;

    go.transform.SetParent (parent, false);
  }
}
