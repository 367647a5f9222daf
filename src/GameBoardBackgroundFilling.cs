/*
 * Computes a value for every cell of the board plus a one-tile frame, describing how cells that
 * are not board tiles border actual board tiles. Blank and NoBackground entities mark holes, and
 * board tiles get -1. Other cells get a sum of bits for board tiles among the four direct
 * neighbours and, depending on that sum, selected diagonals. An optional dictionary then maps each
 * sum to a picture index, as BackgroundTilingComplex does with valuePictureMapping.
 */
using System.Collections.Generic;
using Entitas;

public class GameBoardBackgroundFilling {

  public const int GAMEBOARD_BORDER_TILES = 1;

  /// <summary>
  /// Maps neighbour sums to sprite indices in the tile sheet. Every sum GetValuesForAllNeighbors
  /// can return has a key here, and so does -1.
  /// </summary>
  public static readonly Dictionary<int, int> valuePictureMapping = new Dictionary<int, int> {
    {-1, 56},
    {0, 47},
    {1, 44},
    {2, 36},
    {3, 43},
    {4, 37},
    {5, 14},
    {6, 35},
    {7, 32},
    {8, 45},
    {9, 34},
    {10, 15},
    {11, 40},
    {12, 42},
    {13, 41},
    {14, 33},
    {15, 38},
    {16, 28},
    {18, 27},
    {20, 26},
    {22, 23},
    {32, 21},
    {36, 24},
    {40, 16},
    {44, 30},
    {48, 1},
    {52, 3},
    {64, 29},
    {65, 19},
    {72, 18},
    {73, 22},
    {80, 7},
    {96, 9},
    {104, 11},
    {112, 13},
    {128, 20},
    {129, 17},
    {130, 25},
    {131, 31},
    {144, 0},
    {146, 2},
    {160, 6},
    {176, 5},
    {192, 8},
    {193, 10},
    {208, 12},
    {224, 4},
    {240, 46},
  };

  public static int[,] GetRenderValues(Pool pool, Dictionary<int, int> valueMapping = null) {
    var grid = Grid
          .CreateGridForEntireBoard(pool.GetEntities(CoreMatcher.GridPosition), pool.level.instance, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier)
          .GetBaseGrid(Matcher.AnyOf(CoreMatcher.Blank, CoreMatcher.NoBackground));

    var w = grid.grid.Width;
    var h = grid.grid.Height;
    // Two extra columns and rows hold the frame. Loop positions -1 through w are stored at index
    // x+1, so a 6x8 board yields an 8x10 array.
    var width = w + 2; 
    var height = h + 2;

    var renderValues = new int[width,height];

    for (int x = -1; x < w + 1; ++x) {
      for (int y = -1; y < h + 1; ++y) {
        var value = -1;

        var globalPosition = new IntVector2(x, y);
        var isGameBoardTile = IsGameBoardTile(grid, globalPosition);

        if (!isGameBoardTile) {
          value = GetValuesForAllNeighbors(grid, globalPosition);
        }

        if (valueMapping != null) {
          // A sum missing from the dictionary would make the indexer throw KeyNotFoundException.
          value = valueMapping[value];
        }

        renderValues[x+1, y+1] = value;
      }
    }

    return renderValues;
  }

  static bool IsGameBoardTile(FlatGrid flatGrid, IntVector2 position) {
    var maybeLocal = flatGrid.grid.GlobalToLocal(position);

    // Positions outside the grid count as not board, and so do in-grid cells holding a Blank or
    // NoBackground entity. Only the empty cells of this filtered grid are board tiles.
    if (maybeLocal == null) {
      return false;
    } else {
      return flatGrid[maybeLocal.Value] == null;
    }
  }

  static int GetValuesForAllNeighbors(FlatGrid flatGrid, IntVector2 position) {
    var sum = 0;

    // direct values: N, E, S, W
    sum += GetValueForNeighbor(flatGrid, position, IntVector2.up,     16);
    sum += GetValueForNeighbor(flatGrid, position, IntVector2.right,  32);
    sum += GetValueForNeighbor(flatGrid, position, IntVector2.down,   64);
    sum += GetValueForNeighbor(flatGrid, position, IntVector2.left,  128);

    // The diagonal bits (8 NW, 4 SW, 2 SE, 1 NE) are added only for certain direct sums. With no
    // direct neighbour, all four diagonals are checked. Board tiles to the north and east give
    // 16+32 = 48, and then only southwest is checked, adding 4 for 52. A sum with three or more
    // directs, or with two opposite ones, gets no diagonals.
    switch (sum) {
      case (0):
        sum = GetValuesForSpecificNeighbors(true, true, true, true, sum, flatGrid, position);
        break;

      case (16):
        sum = GetValuesForSpecificNeighbors(false, true, true, false, sum, flatGrid, position);
        break;

      case (32):
        sum = GetValuesForSpecificNeighbors(true, true, false, false, sum, flatGrid, position);
        break;

      case (48):
        sum = GetValuesForSpecificNeighbors(false, true, false, false, sum, flatGrid, position);
        break;

      case (64):
        sum = GetValuesForSpecificNeighbors(true, false, false, true, sum, flatGrid, position);
        break;

      case (96):
        sum = GetValuesForSpecificNeighbors(true, false, false, false, sum, flatGrid, position);
        break;

      case (128):
        sum = GetValuesForSpecificNeighbors(false, false, true, true, sum, flatGrid, position);
        break;

      case (144):
        sum = GetValuesForSpecificNeighbors(false, false, true, false, sum, flatGrid, position);
        break;

      case (192):
        sum = GetValuesForSpecificNeighbors(false, false, false, true, sum, flatGrid, position);
        break;

      default:
        sum = GetValuesForSpecificNeighbors(false, false, false, false, sum, flatGrid, position);
        break;
    }

    return sum;
  }

  static int GetValuesForSpecificNeighbors(bool northWest, bool southWest, bool southEast, bool northEast, int value, FlatGrid flatGrid, IntVector2 position) {

    if (northWest) { value += GetValueForNeighbor(flatGrid, position, IntVector2.up + IntVector2.left, 008); }
    if (southWest) { value += GetValueForNeighbor(flatGrid, position, IntVector2.down + IntVector2.left, 004); }
    if (southEast) { value += GetValueForNeighbor(flatGrid, position, IntVector2.down + IntVector2.right, 002); }
    if (northEast) { value += GetValueForNeighbor(flatGrid, position, IntVector2.up + IntVector2.right, 001); }

    return value;
  }

  /// <summary>
  /// Adds the given bit only when the neighbour at pos+direction is a board tile.
  /// </summary>
  static int GetValueForNeighbor(FlatGrid flatGrid, IntVector2 pos, IntVector2 direction, int value) {
    var globalPosition = pos + direction;

    if (!IsGameBoardTile(flatGrid, globalPosition)) {
      return 0;
    }

    return value;
  }
}
