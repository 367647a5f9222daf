/*
 * Runs the laser logic of line removers and maps super gems and their combinations to handlers and
 * megagem definitions. DamageLine builds a damageable grid without destroyed pieces or activated
 * bombs and shoots a laser each way from the origin. ShootLaser only collects entities into the
 * caller's set and staggers their destroy animations by distance; the calling handler applies the
 * damage itself. The factory methods test type or entity pairs in a fixed order, the first match
 * wins, and they return null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;

public static class SuperGemHelper
{
    /// <summary>
    /// Walks the grid from origin along direction and adds what it meets to damaged. A direction of
    /// squared length 5, such as (2, 1), takes a staircase path and collects only the piece at
    /// origin + direction. Any other direction walks straight, origin cell included, for at most
    /// range + 1 cells. Either walk stops at the first line remover barrier, which is not
    /// collected, or on leaving the grid.
    /// </summary>
    private static void ShootLaser( Pool pool, FlatGrid flatGrid, HashSet<Entity> damaged, float initialDelay,
                                        IntVector2 origin, IntVector2 direction, int range = int.MaxValue )
    {
        // A zero step would never move current, so the walk could not end at the grid edge.
        if(direction == IntVector2.zero)
        {
            throw new ArgumentException("Direction is null-vector", "direction");
        }

        // alongX ends true only when a barrier stopped the walk; the trail receives its negation
        // as ignoreToPosition.
        var alongX = false;
        
        Entity target = null;
        
        if(direction.GetSquaredLength() == 5)
        {
            // CH-57901: only affect neighboring cages without animation delay
            IntVector2 cagePosition = origin + direction;
            // Steps alternate axes, starting with the longer one: for (2, 1) the walk visits
            // origin + (1, 0), then + (1, 1), then + (2, 1), where it stops; for (1, 2) it visits
            // + (0, 1), + (1, 1), + (1, 2).
            var horizontal = Math.Abs(direction.x) > Math.Abs(direction.y);
            
            var step = GetStep(direction, horizontal);
            var current = origin + step;
            
            var nullable = flatGrid.grid.GlobalToLocal(current);
            while(nullable != null)
            {
                target = flatGrid[nullable.Value];
                if(target != null)
                {
                    if(target.isLineRemoverBarrier)
                    {
                        alongX = true;
                        break;
                    }
                    
                    if(current == cagePosition)
                    {
                        damaged.Add(target);
                        // A target gets a delay only if it has a destroy animation and no delay
                        // yet, so the first laser to reach an entity fixes its timing. The delay
                        // grows with Euclidean distance: an initial delay of 0.1, a distance of 3
                        // and a factor of 0.05 give 0.25.
                        if(target.hasDestroyAnimation && !target.hasAnimationDelay)
                        {
                            var currentGlobal = target.gridPosition.position;
                            var distance = UnityEngine.Vector3.Distance(origin, currentGlobal);
                            var destroyAnim = target.destroyAnimation.value as PieceAnimation;
                            if(destroyAnim != null)
                            {
                                var delay = initialDelay + distance * AnimationDurations.instance.despawnDelayFactor;
                                target.ReplaceAnimationDelay(delay);
                                // The animation's own delay is overwritten only by a nonzero
                                // value.
                                if(delay != 0)
                                {
                                    destroyAnim.delay = delay;
                                }
                            }
                        }
                    }
                }

                // The walk ends at origin + direction even when that cell is empty, so cells
                // beyond it are never reached.
                if(current == cagePosition)
                {
                    break;
                }
                
                horizontal = !horizontal;
                step = GetStep(direction, horizontal);
                current += step;
                nullable = flatGrid.grid.GlobalToLocal(current);
                
            }
            
            if(range == int.MaxValue)
            {
                // Only unlimited lasers leave a trail; it ends at the last cell visited, a
                // barrier's cell, or the first cell outside the grid.
                AddTrail(pool, flatGrid, origin, current, initialDelay, !alongX);
            }
        }
        else
        {
            // Default: destroy all  
            var current = origin;
            var t = 0;
            
            var nullable = flatGrid.grid.GlobalToLocal(current);
            // t starts at 0 and is tested before each step, so a range of 2 covers the origin plus
            // two cells.
            while(nullable != null && t <= range )
            {
                target = flatGrid[nullable.Value];
                if(target != null)
                {
                    if(target.isLineRemoverBarrier)
                    {
                        alongX = true;
                        break;
                    }
                    damaged.Add(target);
                    // The origin's piece is collected, but its delay is left as it is.
                    if(current != origin && target.hasDestroyAnimation && !target.hasAnimationDelay)
                    {
                        var currentGlobal = target.gridPosition.position;
                        var distance = UnityEngine.Vector3.Distance(origin, currentGlobal);
                        var destroyAnim = target.destroyAnimation.value as PieceAnimation;
                        if(destroyAnim != null)
                        {
                            var delay = initialDelay + distance * AnimationDurations.instance.despawnDelayFactor;
                            target.ReplaceAnimationDelay(delay);
                            if(delay != 0)
                            {
                                destroyAnim.delay = delay;
                            }
                        }
                    }
                }
                current += direction;
                nullable = flatGrid.grid.GlobalToLocal(current);
                t++;
            }
            
            if(range == int.MaxValue)
            {
                AddTrail(pool, flatGrid, origin, current, initialDelay, !alongX);
            }
        }
        
    }

    /// <summary>
    /// Creates a standalone trail entity from origin to currentPosition that starts after delay.
    /// </summary>
    private static void AddTrail(Pool pool, FlatGrid flatGrid, IntVector2 origin, IntVector2 currentPosition, float delay, bool ignoreToPosition)
    {
        var from = origin;
        var to = currentPosition; 
        
        pool.CreateEntity()
            .AddSuperGemTrail(from, to, TrailType.LineRemover, ignoreToPosition)
            .AddAnimationDelay(delay);
    }

    /// <summary>
    /// Gives a unit step along one axis and keeps the sign: (-2, 1) gives (-1, 0) for x and (0, 1)
    /// for y.
    /// </summary>
    private static IntVector2 GetStep(IntVector2 direction, bool isXDirection)
    {
        return isXDirection ? new IntVector2(Math.Sign(direction.x), 0) : new IntVector2(0, Math.Sign(direction.y));
    }
    

    /// <summary>
    /// Shoots along direction and its opposite with the same range, each way on its own; in
    /// straight mode both walks visit the origin cell, and the set keeps it once. The grid is
    /// rebuilt on every call and the same set is returned, so callers can gather several lines into
    /// it.
    /// </summary>
    public static HashSet<Entity> DamageLine
        ( Pool pool, HashSet<Entity> damaged, IntVector2 origin, IntVector2 direction,
          int range = int.MaxValue
        )
    {
        var initial = pool.GetEntitiesWithPosition(origin);
        var flatGrid = DamageableGrid.Create(pool, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreActivatedBombs);

        var fuseTime = 0f;
        if(initial.Count > 0)
        {
            var firstOne = initial.ToArray()[0];
            // The fuse time comes from the first entity the origin's collection yields; an empty
            // cell gives 0.
            fuseTime = firstOne.hasAnimationDelay ? firstOne.animationDelay.value : 0;
        }
        ShootLaser( pool, flatGrid, damaged, fuseTime, origin, direction, range);
        ShootLaser( pool, flatGrid, damaged, fuseTime, origin, -direction, range);
        return damaged;
    }
    /// <summary>
    /// Combination of two supergems of the same type.
    /// </summary>
    public static ISupergemHandler GetCombinationHandler(Pool pool, MegaGemType megaGem, IntVector2 origin)
    {
        // Only LineLine has a handler here; every other megagem type gives null.
        switch(megaGem)
        {
            case MegaGemType.LineLine:return new LineRemoverCombinationHandler(pool, origin);
            default:return null;
        }
    }
    /// <summary>
    /// Combination of two supergems
    /// </summary>
    public static ISupergemHandler GetCombinationHandler(Pool pool, SuperGemType sg1, SuperGemType sg2, int colorId, IntVector2 origin, bool usedBySuperGemEater)
    {
        // Row and column removers count as the same kind, so the six pairs of line, color remover
        // and bomb are each covered in either order; any other type gives null. colorId is passed
        // only to the color-bomb and line-color handlers.
        ISupergemHandler combinationHandler = null;
        if(IsLineRemover(sg1) && IsLineRemover(sg2))
        {
            combinationHandler = new LineRemoverCombinationHandler(pool, origin);
        }
        else if(sg1 == SuperGemType.ColorRemover && sg2 == SuperGemType.ColorRemover)
        {
            combinationHandler = new ColorColorCombinationHandler(pool, origin);
        }
        else if((sg1 == SuperGemType.ColorRemover && sg2 == SuperGemType.Bomb) || (sg1 == SuperGemType.Bomb && sg2 == SuperGemType.ColorRemover))
        {
            combinationHandler = new ColorBombCombinationHandler(pool, colorId, origin);
        }
        else if((IsLineRemover(sg1) && sg2 == SuperGemType.Bomb) || (IsLineRemover(sg2) && sg1 == SuperGemType.Bomb))
        {
            combinationHandler = new LineBombCombinationHandler(pool, origin);
        }
        else if(sg1 == SuperGemType.Bomb && sg2 == SuperGemType.Bomb)
        {
            combinationHandler = new BombCombinationHandler(pool, origin);
        }
        else if((IsLineRemover(sg1) && sg2 == SuperGemType.ColorRemover) || (IsLineRemover(sg2) && sg1 == SuperGemType.ColorRemover))
        {
            combinationHandler = new LineColorCombinationHandler(pool, colorId, origin);
        }

        return combinationHandler;
    }

    public static ISupergemHandler GetSuperGemHandler(Pool pool, SuperGemType sg, int colorId, IntVector2 origin, bool usedBySuperGemEater)
    {
        ISupergemHandler handler = null;
        switch(sg)
        {
            case SuperGemType.ColumnRemover:
                handler = new LineRemoverHandler(pool, origin, LineRemoveOrientation.Vertical);
                break;
            case SuperGemType.RowRemover:
                handler = new LineRemoverHandler(pool, origin, LineRemoveOrientation.Horizontal);
                break;
            case SuperGemType.Bomb:
                handler = new BombHandler(pool, origin);
                break;
            case SuperGemType.ColorRemover:
                // With an eater, colorId goes to the eater handler, which replaces -1 with the
                // most abundant color; otherwise the plain color remover hits colorId directly.
                if(usedBySuperGemEater)
                {
                    handler = new ColorRemoverEaterHandler(pool, origin, colorId);
                }
                else
                {
                    handler = new ColorRemoverHandler(pool, colorId, origin);
                }
                break;
            // Types without a handler give null.
            default:
                break;
        }

        return handler;
    }
    
    public static ISupergemHandler GetCombinationHandler(Pool pool, Entity e1, Entity e2, IntVector2 origin)
    {
        ISupergemHandler combinationHandler = null;
        // A color remover paired with a plain colored piece, one without a super gem, is checked
        // before two color removers. That pair gets a ColorRemoverHandler for the piece's color.
        if(e1.hasLineRemover && e2.hasLineRemover)
        {
            combinationHandler = new LineRemoverCombinationHandler(pool, origin);
        }
        else if(((e1.isColorRemover && e2.hasColorId && !e2.hasSuperGem) || (e2.isColorRemover && e1.hasColorId && !e1.hasSuperGem)))
        {
            int targetColor = e1.isColorRemover ? e2.colorId.value : e1.colorId.value;
            combinationHandler = new ColorRemoverHandler(pool, targetColor, origin);
        }
        else if(e1.isColorRemover && e2.isColorRemover)
        {
            combinationHandler = new ColorColorCombinationHandler(pool, origin);
        }
        else if((e1.isColorRemover && e2.hasLineRemover) || (e2.isColorRemover && e1.hasLineRemover))
        {
            // The color comes from the line remover, the entity that is not the color remover.
            int targetColor = e1.isColorRemover ? e2.colorId.value : e1.colorId.value;
            combinationHandler = new LineColorCombinationHandler(pool, targetColor, origin);
        }
        else if((e1.isColorRemover && e2.isBomb) || (e2.isColorRemover && e1.isBomb))
        {
            var other = e1.isColorRemover ? e2 : e1;
            int targetColor = other.colorId.value;
            combinationHandler = new ColorBombCombinationHandler(pool, targetColor, origin);
        }
        else if((e1.isBomb && e2.hasLineRemover) || (e2.isBomb && e1.hasLineRemover))
        {
            combinationHandler = new LineBombCombinationHandler(pool, origin);
        }
        else if(e1.isBomb && e2.isBomb)
        {
            combinationHandler = new BombCombinationHandler(pool, origin);
        }

        return combinationHandler;
    }
    
    /// <summary>
    /// Follows the same pairing as the type-based handler factory but yields megagem definitions;
    /// only the line-color and bomb-color definitions carry colorId.
    /// </summary>
    public static BaseMegaGemDefinition GetCombinationMegagemDefinition(SuperGemType sg1, SuperGemType sg2, int colorId)
    {
        BaseMegaGemDefinition combinationHandler = null;
        if(IsLineRemover(sg1) && IsLineRemover(sg2))
        {
            combinationHandler = new MegaGemLineLineDefinition();
        }
        else if(sg1 == SuperGemType.ColorRemover && sg2 == SuperGemType.ColorRemover)
        {
            combinationHandler = new MegaGemColorColorDefinition();
        }
        else if((sg1 == SuperGemType.ColorRemover && IsLineRemover(sg2)) || (sg2 == SuperGemType.ColorRemover && IsLineRemover(sg1)))
        {
            combinationHandler = new MegaGemLineColorDefinition(colorId);
        }
        else if((sg1 == SuperGemType.ColorRemover && sg2 == SuperGemType.Bomb) || (sg2 == SuperGemType.ColorRemover && sg1 == SuperGemType.Bomb))
        {
            combinationHandler = new MegaGemBombColorDefinition(colorId);
        }
        else if((sg1 == SuperGemType.Bomb && IsLineRemover(sg2)) || (sg2 == SuperGemType.Bomb && IsLineRemover(sg1)))
        {
            combinationHandler = new MegaGemLineBombDefinition();
        }
        else if((sg1 == SuperGemType.Bomb && sg2 == SuperGemType.Bomb))
        {
            combinationHandler = new MegaGemBombBombDefinition();
        }

        return combinationHandler;
    }

    public static bool IsLineRemover(SuperGemType sgType)
    {
        return sgType == SuperGemType.ColumnRemover || sgType == SuperGemType.RowRemover;
    }
    
    /// <summary>
    /// The branch for a color remover with a plain colored piece leaves the result null. Because it
    /// comes before the other branches, such a pair never gets a definition.
    /// </summary>
    public static BaseMegaGemDefinition GetCombinationMegagemDefinition(Entity e1, Entity e2)
    {
        BaseMegaGemDefinition combinationHandler = null;
        if(e1.hasLineRemover && e2.hasLineRemover)
        {
            combinationHandler = new MegaGemLineLineDefinition();
        }
        else if(((e1.isColorRemover && e2.hasColorId && !e2.hasSuperGem) || (e2.isColorRemover && e1.hasColorId && !e1.hasSuperGem)))
        {
        }
        else if(e1.isColorRemover && e2.isColorRemover)
        {
            combinationHandler = new MegaGemColorColorDefinition();
        }
        else if((e1.isColorRemover && e2.hasLineRemover) || (e2.isColorRemover && e1.hasLineRemover))
        {
            int targetColor = e1.isColorRemover ? e2.colorId.value : e1.colorId.value;
            combinationHandler = new MegaGemLineColorDefinition(targetColor);
        }
        else if((e1.isColorRemover && e2.isBomb) || (e2.isColorRemover && e1.isBomb))
        {
            var other = e1.isColorRemover ? e2 : e1;
            int targetColor = other.colorId.value;
            combinationHandler = new MegaGemBombColorDefinition(targetColor);
        }
        else if((e1.isBomb && e2.hasLineRemover) || (e2.isBomb && e1.hasLineRemover))
        {
            combinationHandler = new MegaGemLineBombDefinition();
        }
        else if(e1.isBomb && e2.isBomb)
        {
           combinationHandler = new MegaGemBombBombDefinition();
        }

        return combinationHandler;
    }
}
