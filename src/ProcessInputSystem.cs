/*
 * Turns the single input entity into swap components on the two touched pieces. Execute builds an
 * active-area grid without followers and takes the top enabled swappable entity per cell. It emits
 * a swap only when both cells are on the board and in the active area, allowed by any pending
 * mandatory move, and hold such an entity. EmitSwap classifies the swap against the pool's
 * possible moves, then gives each piece's follower a plain swap too.
 */
using System;
using System.Collections.Generic;
using Entitas;
using System.Linq;

public class ProcessInputSystem : IReactiveSystem, ISetPool
{
    private Pool _pool;

    public TriggerOnEvent trigger
    {
        get { return CoreMatcher.Input.OnEntityAdded(); }
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        // Followers are kept out of the grid; EmitSwap pairs them with their leaders through
        // FollowerHelper.
        Grid grid = Grid.CreateGridForActiveArea(_pool.GetEntities(
            Matcher.AllOf(CoreMatcher.GridPosition)
            .NoneOf(CoreMatcher.Follower)
            ), _pool.level.instance, _pool.activeArea);

        // A cell without an enabled swappable entity reads as null, which skips the swap.
        FlatGrid flatGrid = grid.GetTopGrid(
            Matcher.AllOf(CoreMatcher.Swappable)
                .NoneOf(CoreMatcher.SwappableDisabled));

        Entity inputEntity = _pool.inputEntity;
        InputComponent input = inputEntity.input;
        // The checks short-circuit, so MoveCanBeMade, which consumes a matching mandatory move,
        // runs only for input on the board and inside the active area.
        if (IsInGameBoard(input) && InputIsInActiveArea(input) && MoveCanBeMade(input))
        {
            LocalPosition? from = flatGrid.grid.GlobalToLocal(input.from);
            LocalPosition? to = flatGrid.grid.GlobalToLocal(input.to);

            if (from.HasValue && to.HasValue)
            {
                Entity pieceFrom = flatGrid[from.Value];
                Entity pieceTo = flatGrid[to.Value];

                if (pieceFrom != null && pieceTo != null)
                {
                    EmitSwap(input, pieceFrom, pieceTo, grid, flatGrid);
                }
            }
        }

        // The input is flagged for destruction whatever the outcome, so it is handled once.
        inputEntity.FlagDestroy(true);
    }

    private void EmitSwap(InputComponent input, Entity pieceFrom, Entity pieceTo, Grid grid, FlatGrid flatGrid)
    {
        SwapType swapTypeFrom = SwapType.Swap;
        // Pairs missing from the possible moves still get swap components, typed InvalidSwap. Only
        // valid moves select the from piece, and two super gems turn the swap into MergeSwap.
        if (IsPossibleMove(pieceFrom, pieceTo))
        {
            pieceFrom.isSelected = true;

            if (IsSuperGemCombination(pieceFrom, pieceTo))
            {
                swapTypeFrom = SwapType.MergeSwap;
            }
        }
        else
        {
            swapTypeFrom = SwapType.InvalidSwap;
        }

        // Both pieces always share one swap type.
        SwapType swapTypeTo = swapTypeFrom;

        // Each piece records its own start and target, so the two swaps run in opposite
        // directions.
        pieceFrom.AddSwap(input.from, input.to, swapTypeFrom);
        pieceTo.AddSwap(input.to, input.from, swapTypeTo);

        // find potential follower
        Dictionary<Entity, Entity> leaderToFollowerMap = FollowerHelper.CreateLeaderToFollowerMap(_pool, grid, flatGrid);

        // Followers always get a plain Swap, even when their leader's swap is invalid or a merge.
        if (leaderToFollowerMap.ContainsKey(pieceFrom))
        {
            Entity followerFrom = leaderToFollowerMap[pieceFrom];
            followerFrom.AddSwap(input.from, input.to, SwapType.Swap);

        }

        if (leaderToFollowerMap.ContainsKey(pieceTo))
        {
            Entity followerTo = leaderToFollowerMap[pieceTo];
            followerTo.AddSwap(input.to, input.from, SwapType.Swap);

        }
    }

    bool IsSuperGemCombination(Entity pieceFrom, Entity pieceTo)
    {
        return pieceFrom.hasSuperGem && pieceTo.hasSuperGem;
    }

    private bool IsPossibleMove(Entity e1, Entity e2)
    {
        PossibleMove[] possibleMoves = _pool.possibleMoves.moves; 
        // An empty move list throws instead of returning false.
        if (possibleMoves.Length == 0)
        {
            throw new Exception("Tried to execute ProcessInputSystem with empty PossibleMoves. This should not happen.");   
        }
        foreach (PossibleMove move in possibleMoves)
        {
            // The pair matches in either order.
            if ((e1 == move.swappedEntity && e2 == move.otherSwappedEntity) ||
                (e2 == move.swappedEntity && e1 == move.otherSwappedEntity))
            {
                return true;
            }
        }

        return false;
    }

    private bool MoveCanBeMade(InputComponent input)
    {
        // With no mandatory moves, any input passes. Otherwise the input must match one of them in
        // either direction, and the matched one is flagged for destruction. Example: mandatory
        // (2,3)->(2,4) accepts input (2,4)->(2,3).
        Entity[] mandatoryMoveEntities = _pool.GetEntities(CoreMatcher.MandatoryMove);
        if (mandatoryMoveEntities.Length > 0)
        {
            foreach (Entity mmEntity in mandatoryMoveEntities)
            {
                MandatoryMove move = mmEntity.mandatoryMove.move;
                bool move1 = (move.from == input.from && move.to == input.to);
                move1 = move1 || (move.from == input.to && move.to == input.from);
                if (move1)
                {
                    mmEntity.FlagDestroy(true);
                    return true;
                }
            }
            return false;
        }
        return true;
    }

    private bool IsInGameBoard(InputComponent input)
    {
        Level level = _pool.level.instance;
        int columns = level.columns;
        int rows = level.rows;
        // Both ends must lie within 0..columns-1 and 0..rows-1; with 8 columns, x = 8 fails.
        return !(input.from.x < 0
                || input.from.x >= columns
                || input.to.x < 0
                || input.to.x >= columns
                || input.from.y < 0
                || input.from.y >= rows
                || input.to.y < 0
                || input.to.y >= rows);
    }

    private bool InputIsInActiveArea(InputComponent input)
    {
        ActiveAreaComponent activeArea = _pool.activeArea;
        // Both ends must be in the active area, not just one.
        return activeArea.IsInActiveArea(input.from) && activeArea.IsInActiveArea(input.to);
    }

}
