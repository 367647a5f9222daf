/*
 * A cell of a board grid in the grid's own coordinates: x from 0 to Width - 1, y from 0 to
 * Height - 1, with local y 0 on the lowest row of the active area. Only the grids, nested here so
 * they can reach the private constructor, create them; a grid turns them back into board
 * (global) positions by adding its y offset.
 *
 * InternalGrid holds, per cell of the active area, every entity whose grid position lies there
 * (filtered by GridFillOption), or null for an empty cell. InternalFlatGrid keeps one entity per
 * cell of such a grid: the cell's top entity, the one with the highest grid layer priority, when
 * it matches its matcher (Top), so a cage or an oil cover hides the gem under it; or, among the
 * entities that match, the one with the lowest priority (Bottom).
 */
using System;
using System.Collections.Generic;
using Entitas;

public struct LocalPosition
{
	readonly int _x;
	readonly int _y;

	LocalPosition(int x, int y)
	{
		_x = x;
		_y = y;
	}

	public override string ToString()
	{
		return "(" + _x + ", " + _y + ")";
	}

	public abstract class InternalGrid
	{
		readonly List<Entity>[,] _cells;
		readonly int _width;
		readonly int _height;
		readonly int _yOffset;

		protected InternalGrid(Entity[] entities, int width, int height, int yOffset, int activeHeight, GridFillOption fillOption)
		{
			_width = width;
			_height = activeHeight;
			_yOffset = yOffset;
			_cells = new List<Entity>[_width, _height];

			foreach (var entity in entities)
			{
				if (!entity.hasGridPosition || IsIgnored(entity, fillOption))
				{
					continue;
				}

				var local = GlobalToLocal(entity.gridPosition.position);
				if (local.HasValue)
				{
					var cell = _cells[local.Value._x, local.Value._y];
					if (cell == null)
					{
						cell = new List<Entity>();
						_cells[local.Value._x, local.Value._y] = cell;
					}
					cell.Add(entity);
				}
			}
		}

		static bool IsIgnored(Entity entity, GridFillOption fillOption)
		{
			return ((fillOption & GridFillOption.IgnoreDestroyed) != 0 && entity.flagDestroy)
				|| ((fillOption & GridFillOption.IgnoreBaseCellModifier) != 0 && entity.IsBaseCellModifier())
				|| ((fillOption & GridFillOption.IgnoreActivatedBombs) != 0 && entity.hasSuperGem
					&& entity.superGem.type == SuperGemType.Bomb && entity.isSuperGemActivated);
		}

		public int Width { get { return _width; } }

		public int Height { get { return _height; } }

		/// <summary>
		/// The board row just above the grid: its top row is Top - 1.
		/// </summary>
		public int Top { get { return _yOffset + _height; } }

		/// <summary>
		/// All entities at the cell in the order they were given, or null when there are none.
		/// </summary>
		public List<Entity> this[LocalPosition position]
		{
			get { return _cells[position._x, position._y]; }
		}

		public bool Contains(LocalPosition position)
		{
			return position._x >= 0 && position._x < _width && position._y >= 0 && position._y < _height;
		}

		public bool IsInActiveArea(IntVector2 globalPosition)
		{
			return Contains(GlobalToLocalUnsafe(globalPosition));
		}

		public LocalPosition? CreateLocalPosition(int x, int y)
		{
			var position = new LocalPosition(x, y);
			return Contains(position) ? position : (LocalPosition?)null;
		}

		/// <summary>
		/// No bounds check: a position outside the grid fails only when a cell is read with it.
		/// </summary>
		public LocalPosition CreateLocalPositionUnsafe(int x, int y)
		{
			return new LocalPosition(x, y);
		}

		public LocalPosition? GlobalToLocal(IntVector2 globalPosition)
		{
			return CreateLocalPosition(globalPosition.x, globalPosition.y - _yOffset);
		}

		public LocalPosition GlobalToLocalUnsafe(IntVector2 globalPosition)
		{
			return new LocalPosition(globalPosition.x, globalPosition.y - _yOffset);
		}

		public IntVector2 LocalToGlobal(LocalPosition position)
		{
			return new IntVector2(position._x, position._y + _yOffset);
		}

		/// <summary>
		/// Applies 'modify' to the board position of the cell; null when the result leaves the grid.
		/// </summary>
		public LocalPosition? ModifyInGlobalSpace(LocalPosition position, Func<IntVector2, IntVector2> modify)
		{
			return GlobalToLocal(modify(LocalToGlobal(position)));
		}
	}

	public abstract class InternalFlatGrid
	{
		public enum MatchMode
		{
			Top,
			Bottom
		}

		readonly Grid _grid;
		readonly Entity[,] _cells;

		protected InternalFlatGrid(Grid grid, IMatcher matcher, MatchMode matchMode) : this(grid, matcher, null, matchMode)
		{
		}

		protected InternalFlatGrid(Grid grid, IMatcher matcher, IMatcher without, MatchMode matchMode)
		{
			_grid = grid;
			_cells = new Entity[grid.Width, grid.Height];

			for (int x = 0; x < grid.Width; x++)
			{
				for (int y = 0; y < grid.Height; y++)
				{
					var chosen = Choose(grid[new LocalPosition(x, y)], matcher, matchMode);
					if (chosen != null && without != null && without.Matches(chosen))
					{
						chosen = null;
					}
					_cells[x, y] = chosen;
				}
			}
		}

		static Entity Choose(List<Entity> cell, IMatcher matcher, MatchMode matchMode)
		{
			Entity chosen = null;
			if (cell == null)
			{
				return null;
			}

			foreach (var entity in cell)
			{
				if (!matcher.Matches(entity))
				{
					continue;
				}
				if (chosen == null
					|| (matchMode == MatchMode.Top && Priority(entity) > Priority(chosen))
					|| (matchMode == MatchMode.Bottom && Priority(entity) < Priority(chosen)))
				{
					chosen = entity;
				}
			}
			if (chosen != null && matchMode == MatchMode.Top && cell.Exists(entity => Priority(entity) > Priority(chosen)))
			{
				return null;
			}
			return chosen;
		}

		static int Priority(Entity entity)
		{
			return entity.hasGridLayerPriority ? entity.gridLayerPriority.priority : int.MinValue;
		}

		public Grid grid { get { return _grid; } }

		/// <summary>
		/// Setting a cell changes only this flat view, not the grid it was made from.
		/// </summary>
		public Entity this[LocalPosition position]
		{
			get { return _cells[position._x, position._y]; }
			set { _cells[position._x, position._y] = value; }
		}

		public void SwapInGrid(LocalPosition a, LocalPosition b)
		{
			var entity = this[a];
			this[a] = this[b];
			this[b] = entity;
		}

		/// <summary>
		/// The entities of the occupied cells, row by row from the bottom, left to right.
		/// </summary>
		public Entity[] ToArray()
		{
			var entities = new List<Entity>();
			for (int y = 0; y < _grid.Height; y++)
			{
				for (int x = 0; x < _grid.Width; x++)
				{
					if (_cells[x, y] != null)
					{
						entities.Add(_cells[x, y]);
					}
				}
			}
			return entities.ToArray();
		}
	}
}
