/*
 * Indexes entities by board cell over either the active area or the whole board, built on
 * InternalGrid. GetAllAt returns the entities at a cell that carry a layer priority, highest
 * first. The FlatGrid getters reduce each cell to one entity matching a matcher, taken from the
 * top or the bottom. An optional second matcher nulls cells whose top match also fits it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using static LocalPosition;

public class Grid : InternalGrid
{
    private static IComparer<Entity> _layerPriorityComparer = new LayerPriorityComparer();

    private Grid(Entity[] entities, int width, int height, int yOffset, int activeHeight, GridFillOption fillOption)
        : base(entities, width, height, yOffset, activeHeight, fillOption)
    {
    }

    /// <summary>
    /// The active area's offset and height are passed as the row window, whereas
    /// CreateGridForEntireBoard passes offset 0 and all rows.
    /// </summary>
    public static Grid CreateGridForActiveArea(
        Entity[] entities,
        Level level,
        ActiveAreaComponent activeArea,
        GridFillOption fillOption = GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier)
    {
        return new Grid(entities, level.columns, level.rows, activeArea.yOffset, activeArea.height, fillOption);
    }

    public static Grid CreateGridForEntireBoard(
        Entity[] entities,
        Level level,
        GridFillOption fillOption = GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier)
    {
        return new Grid(entities, level.columns, level.rows, 0, level.rows, fillOption);
    }

    /// <summary>
    /// Get all entities which are at positon and have a gridLayerPriority. 
    /// They are sorted descending by their layerPriority
    /// </summary>
    public List<Entity> GetAllAt(LocalPosition localPosition)
    {
        // The cell list can be null, and callers then get null rather than an empty list.
        List<Entity> result = this[localPosition];

        if (result != null)
        {
            // ToList makes a new list, so the sort below leaves the grid's own cell list
            // unordered.
            result = result.Where(e => e.hasGridLayerPriority).ToList();
            result.Sort(_layerPriorityComparer);
        }

        return result;
    }

    public FlatGrid GetTopGrid(Entitas.IMatcher matcher)
    {
        return new FlatGrid(this, matcher, InternalFlatGrid.MatchMode.Top);
    }

    public FlatGrid GetBaseGrid(Entitas.IMatcher matcher)
    {
        return new FlatGrid(this, matcher, InternalFlatGrid.MatchMode.Bottom);
    }

    /// <summary>
    /// Returns the top entity that matches 'matcher'.
    /// When the top entity also matches 'without' it returns null instead.
    /// </summary>
    public FlatGrid GetTopWithoutGrid(Entitas.IMatcher top, Entitas.IMatcher without)
    {
        return new FlatGrid(this, top, without, InternalFlatGrid.MatchMode.Top);
    }

    private class LayerPriorityComparer : IComparer<Entity>
    {
        /// <summary>
        /// Sorts descending. For example, priorities 3 and 1 put the 3 first. Two distinct entities
        /// with equal priority in one cell throw.
        /// </summary>
        public int Compare(Entity x, Entity y)
        {
            if (x.gridLayerPriority.priority > y.gridLayerPriority.priority)
            {
                return -1;
            }
            else if (x.gridLayerPriority.priority < y.gridLayerPriority.priority)
            {
                return 1;
            }
            else if (x == y)
            {
                return 0;
            }
            else
            {
                throw new Exception(
                    "Multiple entities with same gridLayerPriority(" + x.gridLayerPriority.priority + ") at position " +
                    x.gridPosition.position + "\n" + x + "\n" + y);
            }
        }
    }
}
