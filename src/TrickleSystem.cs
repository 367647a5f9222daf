/*
 * Settles the board by moving trickleable pieces into empty cells and spawning new gems, and
 * records each piece's route. Execute builds a Context holding a grid snapshot of the active area,
 * the gem dispenser and the preferred diagonal side. It then runs passes until one moves nothing.
 * Each pass works row by row, editing the snapshot and the entities' grid positions together and
 * appending every step to a per-entity path map. Afterwards the paths are attached to the
 * entities, followers copy their leader's path and position, and the preferred diagonal side flips
 * for the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using NLog;
using UnityEngine;

#pragma warning disable 162
#pragma warning disable 219
public class TrickleSystem : ISetPool, IExecuteSystem
{
	/// <summary>
	/// Caps the number of settle passes and the number of cells SkipTiles may step over; too many
	/// passes logs an error, too many steps throws.
	/// </summary>
	private const int MAX_ITERATIONS = 10000;
	
	private Pool _pool;

	public void SetPool(Pool pool)
	{
		this._pool = pool;

		// Always make sure we start out with a trickle-direction set, in-case we get the trickle event before the first board settle event.
		if (!this._pool.hasDiagonalTricklingDirection)
		{
			this._pool.SetDiagonalTricklingDirection(true);
		}
	}

	public void Execute()
	{
		var context = this.CreateContext();

		// Built from the grid before any move; AddTricklePathToEntities uses it afterwards to give
		// each follower its leader's path and final position.
		var leaderToFollowerMap = FollowerHelper.CreateLeaderToFollowerMap(
			this._pool,							   
			context.flatGrid.grid,
			context.flatGrid);

		// ~~~ The main chunk! ~~~

		TrickleAndCreatePaths(context);

		AddTricklePathToEntities(context.tricklePaths, leaderToFollowerMap);

		// With each trickle, we swap the trickle direction.
		SwapDiagonalTricklingDirection(this._pool);
	}

	Context CreateContext()
	{
		var trickleFromLeft = this._pool.diagonalTricklingDirection.fromLeft;

		// Snapshot of GridPosition entities in the active area, skipping destroyed ones and base
		// cell modifiers; every move in this call edits this snapshot rather than querying again.
		Grid grid = Grid.CreateGridForActiveArea(
			this._pool.GetEntities(CoreMatcher.GridPosition),
			this._pool.level.instance,
			this._pool.activeArea,
			GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier);
		FlatGrid flatGrid = grid.GetBaseGrid(CoreMatcher.GridPosition);

		var fillBoardDispenser = this._pool.fillBoardDispenser.dispenser;

		var context = new Context(flatGrid, fillBoardDispenser);
		context.somethingMoved = false;
		context.diagonalTrickleFromLeft = trickleFromLeft;

		return context;
	}

	static void SwapDiagonalTricklingDirection(Pool pool)
	{
		pool.ReplaceDiagonalTricklingDirection(!pool.diagonalTricklingDirection.fromLeft);
	}
	
	static void AddTricklePathToEntities(
		Dictionary<Entity, List<IntVector2>> tricklePaths,
		Dictionary<Entity, Entity> leaderToFollowerMap)
	{
		// Add trickle paths to pieces
		foreach (var piece in tricklePaths.Keys)
		{
			var path = tricklePaths[piece];
			piece.AddPath(path);

				
			// Only entities that moved or were spawned have paths, so untouched pieces and their
			// followers get nothing here.
			if (leaderToFollowerMap.ContainsKey(piece))
			{
				var follower = leaderToFollowerMap[piece];
				follower.ReplacePath(piece.path.points);
				follower.ReplaceGridPosition(piece.gridPosition.position);
			}
		}
	}

	/// <summary>
	/// Runs passes until one makes no move; past the cap, 10001 passes in all, it logs and stops
	/// even if pieces are still moving.
	/// </summary>
	static void TrickleAndCreatePaths(Context context)
	{
		var iterationCount = 0;
		do
		{
			RunTrickleIteration(context);
			iterationCount++;
			if (iterationCount > MAX_ITERATIONS)
			{
				Log.Error("Out of iterations for trickling");
				break;
			}
		} while (context.somethingMoved);
	}

	static void RunTrickleIteration(Context context)
	{
		var width = context.flatGrid.grid.Width;
		var height = context.flatGrid.grid.Height;
		
		// Reset here so the caller's loop ends once a pass changes nothing.
		context.somethingMoved = false;
		
		// For each row, stuck bring-down items in the row above step diagonally first, then each
		// empty cell in this row is filled by a new gem or a vertical fall, and only then may
		// pieces above move diagonally, so vertical filling takes priority. A cell emptied by a
		// fall is revisited when the loop reaches its row, so a gap can travel up a column within
		// one pass.
		for (var y = 0; y < height; y++)
		{
			if (IsNotInTopRow(y, height))
			{
				for (var x = 0; x < width; x++)
				{
					var position = context.flatGrid.grid.CreateLocalPositionUnsafe(x, y + 1);
					PushBringDown(position, context);
				}
			}
			
			for (var x = 0; x < width; x++)
			{
				var position = context.flatGrid.grid.CreateLocalPositionUnsafe(x, y);

				// Spawning comes first; once it fills the cell, PullVertically finds it occupied
				// and does nothing.
				PullNewPiece(position, context);
				PullVertically(position, context);
			}	
			
			if (IsNotInTopRow(y, height))
			{
				for (var x = 0; x < width; x++)
				{
					var position = context.flatGrid.grid.CreateLocalPositionUnsafe(x, y + 1);
					PushDiagonally(position, context);
				}
			}
		}

	}

	static bool IsNotInTopRow(int y, int gridHeight)
	{
		return y < gridHeight - 1;
	}

	static void PullNewPiece(LocalPosition position, Context context)
	{
		if (!IsFieldEmpty(position, context.flatGrid))
		{
			return;
		}

		// Only a top-row cell, or one with nothing but bridges between it and the top edge, has a
		// spawner; any other empty cell waits to be filled from above.
		var nullablePreviousPosition = GetGemSpawnerPosition(position, context.flatGrid);
		if (!nullablePreviousPosition.HasValue)
		{
			return;
		}

		var intPosition = context.flatGrid.grid.LocalToGlobal(position);
		var newPiece = context.fillBoardGemDispenser.ForPosition(intPosition);

		context.flatGrid[position] = newPiece;
		context.somethingMoved = true;

		// Create path
		var newTricklePath = new List<IntVector2>();
		
		// Little bit of magic for extending gem trickle path to support continuous trickling in the
		// same refill (suite of animations).
		if (!context.newGemQueues.ContainsKey(intPosition.x))
		{
			context.newGemQueues[intPosition.x] = 0;
		}
		var effectiveSpawnerPosition = context.flatGrid.grid.LocalToGlobal(nullablePreviousPosition.Value);
		// Each gem already spawned in this column during this call lifts the start one more cell:
		// with the spawner at global y 8, the first gem starts at y 9, the second at y 10, so
		// queued gems enter in a line.
		var effectivePreviousPosition = effectiveSpawnerPosition + new IntVector2(0, context.newGemQueues[intPosition.x] + 1);
		
		newTricklePath.Add(effectivePreviousPosition);
		newTricklePath.Add(intPosition);
		// Later moves of this gem find this list in AddMoveToTricklePath and append to it, so the
		// path runs from above the spawner to the final cell.
		context.tricklePaths[newPiece] = newTricklePath;

		context.newGemQueues[intPosition.x]++;
	}

	static void PullVertically(LocalPosition position, Context context)
	{
		if (!IsFieldEmpty(position, context.flatGrid))
		{
			return;
		}

		// Looks past any bridges straight above; null means only bridges lay up to the edge, while
		// an empty or fixed cell yields a piece that fails IsMovable.
		var piecePosition = SkipTiles(position, IntVector2.up, context.flatGrid, e => e != null && e.isBridge);
		if (!piecePosition.HasValue)
		{
			return;
		}
		var piece = GetPiece(piecePosition, context.flatGrid);
		if (!IsMovable(piece))
		{
			return;
		}

		MovePiece(piece, position, context);
	}

	/// <summary>
	/// A bring-down item stuck on a fixed piece steps to a free diagonal cell below without the
	/// column and from-above checks that PushDiagonally applies.
	/// </summary>
	static void PushBringDown(LocalPosition position, Context context)
	{
		if (!IsBringDownItemThatNeedsDiagonalTrickling(position, context.flatGrid))
		{
			return;
		}

		var piece = GetPiece(position, context.flatGrid);
		if (!piece.isTrickleable || piece.hasTrickleableDisabled)
		{
			return;
		}

		var nullableDiagonalPosition = GetFreePositionDiagonallyBelow(position, context.diagonalTrickleFromLeft, context.flatGrid);
		if (!nullableDiagonalPosition.HasValue)
		{
			return;
		}
		var diagonalPosition = nullableDiagonalPosition.Value;
		MovePiece(piece, diagonalPosition, context);

	}

	static void PushDiagonally(LocalPosition position, Context context)
	{
		var piece = GetPiece(position, context.flatGrid);
		if (!IsMovable(piece))
		{
			return;
		}

		// Requires a piece directly below; an empty or off-grid cell below means the piece should
		// fall vertically instead.
		if (!IsColumnFilledUpUntilPosition(position, context.flatGrid))
		{
			return;
		}

		var nullableDiagonalPosition = GetFreePositionDiagonallyBelow(position, context.diagonalTrickleFromLeft, context.flatGrid);
		if (!nullableDiagonalPosition.HasValue)
		{
			return;
		}
		var diagonalPosition = nullableDiagonalPosition.Value;

		// skip if there is a piece above in a normal run (or the position is currently empty)
		if (CouldSomethingTrickleDownFromAbove(diagonalPosition, context.flatGrid))
		{
			return;
		}

		MovePiece(piece, diagonalPosition, context);
	}

	static void PullDiagonally(LocalPosition position, Context context)
	{
		if (!IsFieldEmpty(position, context.flatGrid))
		{
			return;
		}

		if (CouldSomethingTrickleDownFromAbove(position, context.flatGrid))
		{
			return;
		}

		var piece = GetPieceDiagonallyAbove(position, context.diagonalTrickleFromLeft, context.flatGrid);
		if (!IsMovable(piece))
		{
			return;
		}

		var nullablePiecePosition = context.flatGrid.grid.GlobalToLocal(piece.gridPosition.position);
		if (!nullablePiecePosition.HasValue || !IsColumnFilledUpUntilPosition(nullablePiecePosition.Value, context.flatGrid))
		{
			return;
		}

		MovePiece(piece, position, context);
	}

	static bool IsFieldEmpty(LocalPosition position, FlatGrid flatGrid)
	{
		return GetPiece(position, flatGrid) == null;
	}

	static bool IsColumnFilledUpUntilPosition(LocalPosition position, FlatGrid flatGrid)
	{
		var pieceBelow = GetPieceBelow(position, flatGrid);
		return pieceBelow != null;
	}

	/// <summary>
	/// True for a top-row cell, which a spawner feeds, or when the cell above is not dead; such a
	/// cell can still fill vertically, so diagonal moves into it are held back.
	/// </summary>
	static bool CouldSomethingTrickleDownFromAbove(LocalPosition position, FlatGrid flatGrid)
	{
		var intPosition = flatGrid.grid.LocalToGlobal(position);

		if (intPosition.y == flatGrid.grid.Top - 1)
		{
			return true;
		}
		
		var pieceAbove = intPosition + IntVector2.up;
		return !IsDeadTile(pieceAbove, flatGrid);
	}

	static bool IsMovable(Entity piece)
	{
		if (piece != null && piece.isTrickleable && !piece.hasTrickleableDisabled)
		{
			return true;
		}
		return false;
	}

	static void MovePiece(Entity piece, LocalPosition to, Context context)
	{
		var piecePositionForFlatGrid = context.flatGrid.grid.LocalToGlobal(to);

		// The source cell comes from the piece's grid position, so every moved piece must carry
		// one inside this grid; the target is written before the source is cleared.
		var fromLocal = context.flatGrid.grid.GlobalToLocalUnsafe(piece.gridPosition.position);
		
		piece.ReplaceGridPosition(context.flatGrid.grid.LocalToGlobal(to));
		context.flatGrid[to] = piece;
		context.flatGrid[fromLocal] = null;
		context.somethingMoved = true;
		
		AddMoveToTricklePath(piece, fromLocal, to, context);
	}
	
	/// <summary>
	/// The first move records both start and target, later moves only the target, so a piece that
	/// falls two cells gets three points, one per cell.
	/// </summary>
	static void AddMoveToTricklePath(Entity piece, LocalPosition from, LocalPosition to, Context context)
	{
		if (!context.tricklePaths.ContainsKey(piece))
		{
			context.tricklePaths.Add(piece, new List<IntVector2>());
			var movedPieceStartPosition = context.flatGrid.grid.LocalToGlobal(from);
			context.tricklePaths[piece].Add(movedPieceStartPosition);
		}
		var movedPieceTargetPosition = context.flatGrid.grid.LocalToGlobal(to);
		context.tricklePaths[piece].Add(movedPieceTargetPosition);
	}
	#region Get positions
	/// <summary>
	/// False when the cell below is empty or off-grid, since then the item falls vertically, and
	/// false when it holds a trickleable piece, a bridge or a piece with health.
	/// </summary>
	static bool IsBringDownItemThatNeedsDiagonalTrickling(LocalPosition position, FlatGrid flatGrid)
	{
		var piece = GetPiece(position, flatGrid);
		if (piece == null || !piece.isBringDown)
		{
			return false;
		}
		
		var pieceBelow = GetPieceBelow(position, flatGrid);
		if (pieceBelow == null || pieceBelow.isTrickleable || pieceBelow.isBridge || pieceBelow.hasHealth)
		{
			return false;
		}
		
		return true;
	}

	static int GetHorizontalOffsetForDirection(bool leftSide)
	{
		return leftSide ? -1 : 1;
	}
	
	/// <summary>
	/// Steps at least once and keeps stepping while the cell is on the grid and shouldSkip accepts
	/// its entity; returns the first rejected cell, or null after leaving the grid. From (2,3)
	/// stepping up over bridges at (2,4) and (2,5), with (2,6) empty, it returns (2,6).
	/// </summary>
	static LocalPosition? SkipTiles(LocalPosition start, IntVector2 step, FlatGrid flatGrid, Func<Entity, bool> shouldSkip)
	{
		LocalPosition? position = start;
		Entity entity = null;
		var i = 0;
		do
		{
			position = flatGrid.grid.ModifyInGlobalSpace(position.Value, v => v + step);
			entity = GetPiece(position, flatGrid);
			
			if (i++ > MAX_ITERATIONS)
			{
				throw new Exception("Out of iterations for skipping tiles!");
			}
		}
		while (position.HasValue && shouldSkip(entity));
		return position;
	}

	static Entity GetPieceAbove(LocalPosition position, FlatGrid flatGrid)
	{ 
		var posInBounds = flatGrid.grid.ModifyInGlobalSpace(position, v => v + IntVector2.up);
		return GetPiece(posInBounds, flatGrid);
	}

	static Entity GetPieceBelow(LocalPosition position, FlatGrid flatGrid)
	{
		var posInBounds = flatGrid.grid.ModifyInGlobalSpace(position, v => v + IntVector2.down);
		return GetPiece(posInBounds, flatGrid);
	}

	static Entity GetPieceDiagonallyAbove(LocalPosition position, bool fromLeftSide, FlatGrid flatGrid)
	{
		return GetPieceAtEitherDiagonallyAbovePosition(position, fromLeftSide, flatGrid);
	}

	/// <summary>
	/// Tries the preferred side, switching when that cell is off-grid or taken; from global (3,5)
	/// with left preferred it tries (2,4), then (4,4), and returns a cell only if it exists and is
	/// empty.
	/// </summary>
	static LocalPosition? GetFreePositionDiagonallyBelow(LocalPosition position, bool fromLeftSide, FlatGrid flatGrid)
	{
		var diagonalPosition = GetPositionDiagonallyBelow(position, fromLeftSide, flatGrid);
		if (!diagonalPosition.HasValue 
			|| GetPiece(diagonalPosition.Value, flatGrid) != null)
		{
			fromLeftSide = !fromLeftSide;
			diagonalPosition = GetPositionDiagonallyBelow(position, fromLeftSide, flatGrid);
		}
		if (GetPiece(diagonalPosition, flatGrid) == null && diagonalPosition.HasValue)
		{
			return diagonalPosition;
		}
		return null;
	}

	static Entity GetPieceAtEitherDiagonallyAbovePosition(LocalPosition position, bool fromLeftSide, FlatGrid flatGrid)
	{
		var piece = GetPieceAtSpecificDiagonalPosition(position, fromLeftSide, flatGrid, GetPositionDiagonallyAbove);
		if (piece == null)
		{
			fromLeftSide = !fromLeftSide;
			piece = GetPieceAtSpecificDiagonalPosition(position, fromLeftSide, flatGrid, GetPositionDiagonallyAbove);
		}
		return piece;
	}
	
	static Entity GetPieceAtSpecificDiagonalPosition(LocalPosition position, bool fromLeftSide, FlatGrid flatGrid, Func<LocalPosition, bool, FlatGrid, LocalPosition?> getDiagonalPosition)
	{
		var diagonalPosition = getDiagonalPosition(position, fromLeftSide, flatGrid);
		if (!diagonalPosition.HasValue)
		{
			return null;
		}
		var piece = GetPiece(diagonalPosition.Value, flatGrid);
		return piece;
	}

	/// <summary>
	/// A missing or out-of-grid position reads as empty, which is why off-grid neighbours count as
	/// null throughout.
	/// </summary>
	static Entity GetPiece(LocalPosition? position, FlatGrid flatGrid)
	{
		if (!position.HasValue || !flatGrid.grid.Contains(position.Value))
		{
			return null;
		}
		return flatGrid[position.Value];
	}

	static LocalPosition? GetPositionDiagonallyAbove(LocalPosition position, bool leftSide, FlatGrid flatGrid)
	{
		var globalPosition = flatGrid.grid.LocalToGlobal(position);
		var diagonalAbove = globalPosition + new IntVector2(GetHorizontalOffsetForDirection(leftSide), 1);
		return flatGrid.grid.GlobalToLocal(diagonalAbove);
	}

	static LocalPosition? GetPositionDiagonallyBelow(LocalPosition position, bool leftSide, FlatGrid flatGrid)
	{
		var globalPosition = flatGrid.grid.LocalToGlobal(position);
		var diagonalAbove = globalPosition + new IntVector2(GetHorizontalOffsetForDirection(leftSide), -1);
		return flatGrid.grid.GlobalToLocal(diagonalAbove);
	}


	/// <summary>
	/// A lower cell gets a spawner only when every cell above it is a bridge; any other cell above,
	/// even an empty one, means none.
	/// </summary>
	static LocalPosition? GetGemSpawnerPosition(LocalPosition position, FlatGrid flatGrid)
	{
		var pos = flatGrid.grid.LocalToGlobal(position);
		var atTop = pos.y == flatGrid.grid.Top - 1;
		if (atTop)
		{
			return position;
		}
		var nextBelowBridge = SkipTiles(position, IntVector2.up, flatGrid, e => e != null && e.isBridge);
		var topOfColumn = !nextBelowBridge.HasValue;
		if (topOfColumn)
		{
			return flatGrid.grid.GlobalToLocalUnsafe(new IntVector2(pos.x, flatGrid.grid.Top - 1));
		}
		return null;
	}
	
	/// <summary>
	/// A cell is dead when nothing can reach it from above: outside the active area, holding an
	/// unmovable piece, or empty with all three cells above dead.
	/// </summary>
	public static bool IsDeadTile(IntVector2 position, FlatGrid flatGrid)
	{
		return IsDeadTile(position, flatGrid, true);
	}
	
	static bool IsDeadTile(IntVector2 position, FlatGrid flatGrid, bool countBridgeTileAsAlive)
	{
		if (!flatGrid.grid.IsInActiveArea(position))
		{
			return true;
		}
		
		var localPosition = flatGrid.grid.GlobalToLocalUnsafe(position);
		var piece = GetPiece(localPosition, flatGrid);

		if (piece != null)
		{
			// A bridge is alive when bridges run up to the grid edge; otherwise it is dead only if
			// the first non-bridge cell above holds an unmovable piece, so an empty one keeps it
			// alive.
			if (countBridgeTileAsAlive && piece.isBridge)
			{
				var nextBelowBridge = SkipTiles(localPosition, IntVector2.up, flatGrid, e => e != null && e.isBridge);
				var topOfColumn = !nextBelowBridge.HasValue;
				if (topOfColumn)
				{
					return false;
				}
				
				var firstNotBridgeTile = GetPiece(nextBelowBridge.Value, flatGrid);
				return firstNotBridgeTile != null && !IsMovable(firstNotBridgeTile);
			}
		}

		if (piece != null && !IsMovable(piece))
		{
			return true;
		}
		// Each recursive call moves one row up, so recursion ends at the top row or outside the
		// active area; the diagonal neighbours are checked with the bridge rule off, so a bridge
		// there goes through the general piece checks.
		if (piece == null && position.y < flatGrid.grid.Top - 1)
		{
			// if piece is empty and top row is not reached, a tile is only dead if the 3 tiles above are dead
			return
				IsDeadTile(position + new IntVector2(-1, 1), flatGrid, false)
				&& IsDeadTile(position + new IntVector2(0, 1), flatGrid, true)
				&& IsDeadTile(position + new IntVector2(1, 1), flatGrid, false);
		}
		// Reached by a movable piece or an empty top-row cell, both counted alive.
		return false;
	}
	#endregion
	
		
	/// <summary>
	/// State shared by all passes of one Execute call; flatGrid is edited in place as pieces move.
	/// </summary>
	class Context
	{
		public readonly FlatGrid flatGrid;
		public bool diagonalTrickleFromLeft;
		public bool somethingMoved;
		public readonly Dictionary<Entity, List<IntVector2>> tricklePaths;
		/// <summary>
		/// Per global column x, how many gems this call has spawned there, used to stack their path
		/// starts.
		/// </summary>
		public readonly Dictionary<int, int> newGemQueues;
		public readonly FillBoardGemDispenser fillBoardGemDispenser;
		
		public Context(FlatGrid flatGrid, FillBoardGemDispenser fillBoardGemDispenser)
		{
			this.flatGrid = flatGrid;
			this.tricklePaths = new Dictionary<Entity, List<IntVector2>>();
			this.newGemQueues = new Dictionary<int, int>();
			this.fillBoardGemDispenser = fillBoardGemDispenser;
		}
	}
}
#pragma warning restore 219
