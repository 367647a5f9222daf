/*
 * Static queries that choose which board entities companions act on, plus lookups from
 * CompanionType to damage count and primary-target flag. Most queries build a flat grid of the
 * pool's active area with Grid.CreateGridForActiveArea, ignoring destroyed entities and base cell
 * modifiers. They reduce it to the top entity per cell and then compare or walk candidates against
 * that grid. GetDamageableTopGrid holds the damageable rule that the bring-down, frosting/oil and
 * possible-match queries all reuse, so changing its matcher changes each of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsanor.Foundation.Assets;
using Entitas;
using UnityEngine;

public class CompanionHelper
{
    /// <summary>
    /// Narrows the family's targets to those not yet damaged, not already claimed by a companion,
    /// and lying on top of their cell.
    /// </summary>
    public static Entity[] GetPreferedTargetsForCompanionFamily(Pool pool,CompanionFamily family)
    {
        var Targets = GetTargetsForCompanionFamily(pool, family);

        // This top grid is taken over every GridPosition entity, so a target covered by another
        // entity at its cell fails the reference check below.
        var gridFlat = Grid.CreateGridForActiveArea(pool.GetEntities(CoreMatcher.GridPosition), pool.level.instance, pool.activeArea,
            GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier).GetTopGrid(CoreMatcher.GridPosition);
        
        return Targets.Where(delegate(Entity e)
        {
            var position = e.gridPosition.position;
            
            var grid = gridFlat.grid.GlobalToLocal(position);
            var isPrefered = !e.hasDamaged && !e.isTargetedByCompanion && gridFlat[grid.Value] == e;
            
            return isPrefered;
        }).ToArray();
      }

    public static Entity[] GetTargetsForCompanionFamily(Pool pool, CompanionFamily family)
    {
        // Adds NoneOf(Destroy) to the family matcher and keeps only entities inside the pool's
        // active area.
        var matcher = family.TargetMatcher().NoneOf(CoreMatcher.Destroy);
        return matcher != null ? 
            pool.GetEntities(matcher)
            .InActiveArea(pool.activeArea) 
            : new Entity[]{};
    }

    /// <summary>
    /// Bring-down targets come first in the result, followed by frosting and oil targets; each part
    /// builds its own grid.
    /// </summary>
    public static Entity[] GetObjectiveSpecificTargets(Pool pool)
    {
        var bringDownTargets = GetBringDownTargets(pool);
        var frostingOrOilTargets = GetFrostingOrOilTargets(pool);
        var targets = new Entity[bringDownTargets.Length + frostingOrOilTargets.Length];
        bringDownTargets.CopyTo(targets, 0);
        frostingOrOilTargets.CopyTo(targets, bringDownTargets.Length);
        return targets;
    }
    
    /// <summary>
    /// For each bring-down on top of its cell, walks step by step along IntVector2.down through the
    /// damageable top grid and takes the first entity that is not itself a bring-down. Example: if
    /// the first cell below is empty and the next holds a gem, that gem is added. The walk ends
    /// without a target once GlobalToLocal returns no value, that is once it leaves the active-area
    /// grid.
    /// </summary>
    private static Entity[] GetBringDownTargets(Pool pool)
    {
        var bringDowns = Grid.CreateGridForActiveArea(pool.GetEntities(CoreMatcher.GridPosition), pool.level.instance, pool.activeArea,
            GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier).GetTopGrid(CoreMatcher.BringDown).ToArray();
       
        var gridFlat = GetDamageableTopGrid(pool);

        var targets = new List<Entity>();

        foreach (var bringDown in bringDowns)
        {
            var nextPosition = bringDown.gridPosition.position + IntVector2.down;
            var grid = gridFlat.grid.GlobalToLocal(nextPosition);
            while (grid.HasValue)
            {
                var e = gridFlat[grid.Value];
                // Empty cells and bring-downs are stepped over, so a column of stacked bring-downs
                // still reaches the entity beneath them.
                if (e != null && !e.isBringDown)
                {
                    targets.Add(e);
                    break;
                }

                nextPosition += IntVector2.down;
                grid = gridFlat.grid.GlobalToLocal(nextPosition);
            }
        }
        return targets.ToArray();
    }
    
    /// <summary>
    /// Finds frost pieces and oil puddles in the active area whose cell has a damageable top
    /// entity, and returns that top entity rather than the frost or oil piece itself.
    /// </summary>
    private static Entity[] GetFrostingOrOilTargets(Pool pool)
    {
        var gridFlat = GetDamageableTopGrid(pool);
        
        // Candidates carry the same exclusions as the damageable grid, so damaged, claimed or
        // companion-gem pieces do not qualify.
        var matcher = Matcher.AllOf(CoreMatcher.PieceType).NoneOf(CoreMatcher.Destroy, CoreMatcher.Damaged, 
            CoreMatcher.TargetedByCompanion, CoreMatcher.CompanionGem);
        
        var targets = pool.GetEntities(matcher)
            .InActiveArea(pool.activeArea)
            .Where(delegate(Entity e)
            {
                if (e.pieceType.value == PieceType.Frost || e.isOilPuddle)
                {
                    var position = e.gridPosition.position;
            
                    var grid = gridFlat.grid.GlobalToLocal(position);

                    return grid.HasValue && gridFlat[grid.Value] != null;
                }

                return false;
            })
            .Select(delegate(Entity e)
            {
                var position = e.gridPosition.position;;
                var grid = gridFlat.grid.GlobalToLocal(position);
                // The Where step already required a local cell with a non-null entry here, so
                // grid.Value is set.
                return gridFlat[grid.Value];
            }).ToArray();

        return targets;
    }

    /// <summary>
    /// Returns the damageable top entities that appear in no possible move's matchedEntities, as
    /// read from pool.possibleMoves.
    /// </summary>
    public static Entity[] GetDamageableTargetsNotPartOfPossibleMatch(Pool pool)
    {
        var damageableTargets = GetDamageableTopGrid(pool).ToArray();

        var possibleMoves = pool.possibleMoves.moves;
        
        var list = new List<Entity>();
        foreach (var entity in damageableTargets)
        {
            if (!EntityIsPartOfPossibleMove(entity, possibleMoves))
                list.Add(entity);
        }

        return list.ToArray();
    }

    /// <summary>
    /// Linear search with Array.IndexOf over each move's matched list; returns true on the first
    /// hit and false when there are no moves.
    /// </summary>
    private static bool EntityIsPartOfPossibleMove(Entity e, PossibleMove[] possibleMoves)
    {
        foreach (var possibleMove in possibleMoves)
        {
            if (Array.IndexOf(possibleMove.matchedEntities, e) != -1)
            {
                return true;
            }
        }

        return false;
    }
      

    public static Entity[] GetDamageableTargets(Pool pool)
        {
            return GetDamageableTopGrid(pool).ToArray();
        }

    public static FlatGrid GetDamageableTopGrid(Pool pool)
    {
        // Damageable means the top entity among gems and super gems in each cell, after dropping
        // those marked Destroy, Damaged, TargetedByCompanion or CompanionGem.
        return Grid.CreateGridForActiveArea(pool.GetEntities(CoreMatcher.GridPosition), pool.level.instance, pool.activeArea, 
            GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier)
            .GetTopGrid(Matcher.AnyOf(CoreMatcher.SuperGem,CoreMatcher.Gem).NoneOf(CoreMatcher.Destroy,CoreMatcher.Damaged,CoreMatcher.TargetedByCompanion,
                CoreMatcher.CompanionGem));
    }

    /// <summary>
    /// The suffix after the underscore sets the damage: _1 types give 1, _2 types give 2 and _3
    /// types give 3, e.g. Companion5_2 gives 2. Any other value also gives 1.
    /// </summary>
    public static int GetDamageCountForCompanionType(CompanionType type)
    {
        switch (type)
        {
            case (CompanionType.Companion1_1):
            case (CompanionType.Companion2_1):
            case (CompanionType.Companion3_1):
            case (CompanionType.Companion4_1):
            case (CompanionType.Companion5_1):
            case (CompanionType.Companion6_1):
            case (CompanionType.Companion7_1):         
                return 1;
            case (CompanionType.Companion1_2):
            case (CompanionType.Companion2_2):
            case (CompanionType.Companion3_2):
            case (CompanionType.Companion4_2):
            case (CompanionType.Companion5_2):
            case (CompanionType.Companion6_2):
            case (CompanionType.Companion7_2):   
                return 2;
            case (CompanionType.Companion1_3):
            case (CompanionType.Companion2_3):
            case (CompanionType.Companion3_3):
            case (CompanionType.Companion4_3):
            case (CompanionType.Companion5_3):
            case (CompanionType.Companion6_3):
            case (CompanionType.Companion7_3):
                return 3;
            default:
                return 1;         
        }
    }

    /// <summary>
    /// All three members of a family share one target marker, e.g. Companion4_1, Companion4_2 and
    /// Companion4_3 all test isCompanionTarget4; other values return false.
    /// </summary>
    public static bool IsPrimaryTargetForCompanion(CompanionType companion, Entity e)
    {
        switch (companion)
        {
            case CompanionType.Companion1_1:
            case CompanionType.Companion1_2:
            case CompanionType.Companion1_3:
                return e.isCompanionTarget1;
            case CompanionType.Companion2_1:
            case CompanionType.Companion2_2:
            case CompanionType.Companion2_3:
                return e.isCompanionTarget2;
            case CompanionType.Companion3_1:
            case CompanionType.Companion3_2:
            case CompanionType.Companion3_3:
                return e.isCompanionTarget3;
            case CompanionType.Companion4_1:
            case CompanionType.Companion4_2:
            case CompanionType.Companion4_3:
                return e.isCompanionTarget4;
            case CompanionType.Companion5_1:
            case CompanionType.Companion5_2:
            case CompanionType.Companion5_3:
                return e.isCompanionTarget5;
            case CompanionType.Companion6_1:
            case CompanionType.Companion6_2:
            case CompanionType.Companion6_3:
                return e.isCompanionTarget6;
            case CompanionType.Companion7_1:
            case CompanionType.Companion7_2:
            case CompanionType.Companion7_3:
                return e.isCompanionTarget7;
            default:
                return false;
        }
    }

}
