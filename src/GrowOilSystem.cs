/*
 * After each player move, oil spreads by one step unless the oil stun flag is set. It builds a
 * grid of the active area and first tries to turn one eligible puddle into cover, preferring
 * puddles next to existing cover and choosing at random among candidates. Only when no puddle can
 * be turned does it create one new puddle, on an occupied, oil-free cell without full oil immunity
 * that borders cover or a blocked puddle. Cover is made by setting a puddle's health to 2, and new
 * puddles are built from the oil piece definition.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Entitas;
using Entitas.Unity;
using UnityEngine;

public class GrowOilSystem : ISetPool, IReactiveSystem {
    Pool _corePool;
    IPieceDefinitionsMap _definitionsMap;

    public GrowOilSystem (IPieceDefinitionsMap map)
    {
        _definitionsMap = map;
    }

    public TriggerOnEvent trigger {
        get {
            return CoreMatcher.MovesCount.OnEntityAdded();
        }
    }

    public void SetPool (Pool pool)
    {
        _corePool = pool;
    }

    public void Execute (List<Entity> entities)
    {
        if (_corePool.isOilStun) {
            return;
        } 
		
        if (!_corePool.HasUserMoved()) {
            return;
        }

        Level level = _corePool.level.instance;
        ActiveAreaComponent activeArea = _corePool.activeArea;
        var gridEntities = _corePool.GetEntities(CoreMatcher.GridPosition);

        Grid grid = Grid.CreateGridForActiveArea(gridEntities, level, activeArea, GridFillOption.IgnoreDestroyed);
        bool turnedPuddleIntoCover = TurnPuddleIntoCover(grid);
        if (!turnedPuddleIntoCover) {
            CreateNewPuddle(grid);
        }
    }

    /// <summary>
    /// Scans every cell for a base-layer puddle not blocked from becoming cover, and separately
    /// notes those that border cover. One puddle is chosen at random from the bordering set if it
    /// has any, otherwise from all candidates. Returns whether a puddle was transformed.
    /// </summary>
    bool TurnPuddleIntoCover (Grid grid)
    {
        var currentPuddleGrid = grid.GetBaseGrid(CoreMatcher.OilPuddle);
        var currentCoverGrid = grid.GetTopGrid(CoreMatcher.OilCover);
        HashSet<Entity> puddleTransformCandidates = new HashSet<Entity>();
        HashSet<Entity> nextToCoverTransformCandidates = new HashSet<Entity>();
        for (int x = 0; x < grid.Width; x++)
            for (int y = 0; y < grid.Height; y++) {
                var localPos = grid.CreateLocalPositionUnsafe(x, y);
                var puddle = currentPuddleGrid[localPos];
                if (puddle == null || !puddle.isOilPuddle)
                    continue;
                
                // A puddle alone in its cell is skipped here too, because IsAnyImmuneToOil treats
                // that case as immune to cover.
                if (IsAnyImmuneToOil(localPos, grid, OilImmunity.ImmuneToCoverOnly) || IsAnyImmuneToOil(localPos, grid, OilImmunity.ImmuneToPuddleAndCover))
                    continue;
                    
				puddleTransformCandidates.Add(puddle);
                if (IsNextToOilCover(localPos, currentCoverGrid))
                    nextToCoverTransformCandidates.Add(puddle);
            }

        var nextToCoverPuddles = nextToCoverTransformCandidates.ToArray();
        var puddleTransform = puddleTransformCandidates.ToArray();
        Entity matchToTransform = null;
        // Puddles next to cover take priority; the wider set is used only when none border cover.
        if (nextToCoverPuddles.Length > 0) {
            matchToTransform = nextToCoverPuddles[GameRandom.core.RandomInt(0, nextToCoverPuddles.Length)];
        } else if (puddleTransform.Length > 0) {
            matchToTransform = puddleTransform[GameRandom.core.RandomInt(0, puddleTransform.Length)];
        }
        if (matchToTransform != null) {
            TransformIntoOilCover(matchToTransform);
        }
        return matchToTransform != null;
    }

    /// <summary>
    /// Collects global positions of cells with no puddle, at least one entity, no oil of either
    /// kind, no piece immune to all oil, and a neighbour that is cover or a blocked puddle. It then
    /// spawns a puddle at one of them chosen at random, and nothing spawns when no cell qualifies.
    /// </summary>
    void CreateNewPuddle (Grid grid)
    {
        var currentPuddleGrid = grid.GetBaseGrid(CoreMatcher.OilPuddle);
        var currentCoverGrid = grid.GetTopGrid(CoreMatcher.OilCover);

        HashSet<IntVector2> puddleCandidates = new HashSet<IntVector2>();

        for (int x = 0; x < grid.Width; x++)
            for (int y = 0; y < grid.Height; y++) {
                var localPos = grid.CreateLocalPositionUnsafe(x, y);

                if (currentPuddleGrid[localPos] != null)
                    continue;
                // Oil only grows onto cells that already hold a piece; empty cells are skipped.
                if (!HasAnythingAtPosition(localPos, grid))
                    continue;
                if (HasOilAtPosition(localPos, grid))
                    continue;
                if (IsAnyImmuneToOil(localPos, grid, OilImmunity.ImmuneToPuddleAndCover))
                    continue;
                if (!IsNextToOilCoverOrBlockedPuddle(localPos, currentCoverGrid, currentPuddleGrid))
                    continue;
                    
                // Global coordinates are stored because SpawnOilPuddle places the new entity by
                // board position, not by grid-local index.
                var globalPos = grid.LocalToGlobal(localPos);
                puddleCandidates.Add(globalPos);
            }

        var transformArray = puddleCandidates.ToArray();
        if (transformArray.Length > 0) {
            var matchToTransform = transformArray[GameRandom.core.RandomInt(0, transformArray.Length)];

            var matches = grid[grid.GlobalToLocalUnsafe(matchToTransform)];
            SpawnOilPuddle(matchToTransform);
        }
    }

    bool HasAnythingAtPosition (LocalPosition pos, Grid grid)
    {
        var entities = grid[pos];
        return entities != null;
    }

    bool HasOilAtPosition (LocalPosition pos, Grid grid)
    {
        var entities = grid[pos];
        if (entities == null) {
            return false;
        }
        for (int i = 0; i < entities.Count; i++) {
            var entity = entities[i];
            if (entity != null) {
                if (entity.isOilPuddle || entity.isOilCover) {
                    return true;
                }
            }
        }
        return false;
    }

    bool IsNextToOilCover (LocalPosition pos, FlatGrid oilCoverGrid)
    {
        return IsNextTo(pos, oilCoverGrid, (e, ePos) => e != null && e.isOilCover);
    }

    /// <summary>
    /// Neighbours are read from the cover grid, and a neighbour that isn't cover is then looked up
    /// in the puddle grid, so a puddle that can't become cover can still start new puddles beside
    /// it.
    /// </summary>
    bool IsNextToOilCoverOrBlockedPuddle (LocalPosition pos, FlatGrid oilCoverGrid, FlatGrid oilPuddleGrid)
    {
        return IsNextTo(pos, oilCoverGrid, (e, ePos) => IsOilCoverOrBlockedPuddle(e, ePos, oilPuddleGrid));
    }

    bool IsOilCoverOrBlockedPuddle(Entity oilCoverEntity, LocalPosition pos, FlatGrid oilPuddleGrid) 
    {
        if (oilCoverEntity != null && oilCoverEntity.isOilCover) {
            return true;
        } 

        Entity oilPuddleEntity = oilPuddleGrid[pos];
        if (oilPuddleEntity == null) {
            return false;
        }
        
        // The grid behind the puddle layer is used so the immunity check sees every entity in that
        // cell.
        bool isBlocked = IsAnyImmuneToOil(pos, oilPuddleGrid.grid, OilImmunity.ImmuneToCoverOnly);
        return isBlocked;
    }

    /// <summary>
    /// Tests the four orthogonal neighbours by converting to global coordinates and back;
    /// neighbours outside the grid have no local position and are skipped. At global (3,4) it
    /// checks (3,5), (4,4), (3,3) and (2,4).
    /// </summary>
    bool IsNextTo (LocalPosition pos, FlatGrid oilCoverGrid, System.Func<Entity, LocalPosition, bool> checkEntity)
    {
        IntVector2 global = oilCoverGrid.grid.LocalToGlobal(pos);
        IntVector2[] neighbours = new IntVector2[]{
            new IntVector2 (0, 1), new IntVector2 (1, 0), new IntVector2 (0, -1), new IntVector2 (-1, 0)
        };
        foreach (var item in neighbours) {
            var neighbourLocal = oilCoverGrid.grid.GlobalToLocal(global + item);
            if (neighbourLocal.HasValue) {
                Entity entity = oilCoverGrid[neighbourLocal.Value];
                if (checkEntity(entity, neighbourLocal.Value)) {
                    return true;
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// Returns true when any entity in the cell has exactly the requested immunity type. The two
    /// types are compared separately, so asking for ImmuneToCoverOnly doesn't match a piece immune
    /// to both. A cell holding only a puddle also counts as immune to cover.
    /// </summary>
    bool IsAnyImmuneToOil(LocalPosition pos, Grid grid, OilImmunity immunity) 
    {
        var entities = grid.GetAllAt(pos);
        if (entities == null) {
            return false;
        }
        if (immunity == OilImmunity.ImmuneToCoverOnly && entities.Count == 1 && entities[0].isOilPuddle)
            return true;
        for (int i = 0; i < entities.Count; i++) {
            var entity = entities[i];
            if (entity != null && entity.hasImmuneToOil && entity.immuneToOil.immunityType == immunity) {
                return true;
            }
        }
        return false;
    }

    void TransformIntoOilCover (Entity e)
    {
        // Health 2 is the cover state, which the level editor also draws with the cover sprite.
        e.ReplaceHealth(2);
    }

    void SpawnOilPuddle (IntVector2 position)
    {
        // '@' on the oil layer is the symbol OilDefinition registers, so the new entity gets all
        // oil components.
        char symbol = '@';
        DefinitionLayer layer = DefinitionLayer.Oil;
        BasePieceDefinition definition = _definitionsMap.GameBoardElementDefinitionForSymbol(symbol, layer);

        var entity = _corePool.CreateEntity();
        // The '1' health character gives health 1, which OilDefinition treats as a puddle with
        // layer priority 1.
        definition.Apply(entity, symbol, new GemProperties('1', '0'), position.x, position.y);
    }
}
