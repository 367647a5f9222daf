/*
 * Gives LocalPosition.InternalFlatGrid a top-level name, passing both constructor forms to it
 * unchanged.
 */
using Entitas;
using UnityEngine;

public class FlatGrid : LocalPosition.InternalFlatGrid
{
    public FlatGrid(Grid grid, IMatcher matcher, MatchMode matchMode) : base(grid, matcher, matchMode)
    {
    }

    public FlatGrid(Grid grid, IMatcher matcher, IMatcher without, MatchMode matchMode) : base(grid, matcher, without, matchMode)
    {
    }
}
