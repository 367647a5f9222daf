/*
 * Damages every colored piece of one color in the active area for a super gem eater, sends a trail
 * to each from the eater's position and reports how many were hit. A color of -1, the default, is
 * replaced on Execute by the most abundant color, chosen by counting with a random tie-break. Each
 * hit piece gets a shared damager uid and neighbor damage unless it is a cage. It also gets an
 * animation delay of the eater's fuse time plus the trail's travel time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Entitas.Unity.VisualDebugging;
using UnityEngine;
using Alsanor.Services.ErrorAnalytics;

public class ColorRemoverEaterHandler: ISupergemHandler
{
    public readonly Pool pool;
    public readonly IntVector2 position;
    /// <summary>
    /// Not readonly because Execute writes the chosen color back here, so a later Execute on the
    /// same instance reuses it instead of recounting.
    /// </summary>
    private int color;
    public ColorRemoverEaterHandler(Pool pool, IntVector2 superGemEaterPosition, int color = -1)
    {
        this.pool = pool;
        this.color = color;
        position = superGemEaterPosition;
        ErrorAnalytics.AddBreadcrumb("Activate color/bomb eater combination");
    }

    public void Execute( Action<ScoreEvent> addScore )
    {
        ErrorAnalytics.AddBreadcrumb("Activate color remover");
        
        var grid = DamageableGrid.Create(pool);

        var colored = pool.GetEntities(
            Matcher.AllOf(
                CoreMatcher.ColorId
            ).NoneOf(
                CoreMatcher.Destroy,
                CoreMatcher.MatchableDisabled
            )
        ).InActiveArea(pool.activeArea);

        var damagerUid = DamagerUidGenerator.Next;

        var removedCount = 0;

        // Single throws unless exactly one super gem eater sits at this position, so the eater
        // must still exist when Execute runs.
        var superGemEater = pool.GetEntities(
            Matcher.AllOf(
                CoreMatcher.SuperGemEater,
                CoreMatcher.GridPosition
            )
        ).Single(e => e.gridPosition.position == position);
        float fuseTime = superGemEater.hasAnimationDelay ? superGemEater.animationDelay.value : 0;
        if(color == -1)
        {
            // This count also includes destroyed and matchable-disabled pieces, which the loop
            // below skips, so the chosen color can end up hitting nothing.
            color = GetMostAbundantColor();
        }
        foreach (var c in colored)
        {
            if (c.colorId.value == color)
            {
                var localPos = grid.grid.GlobalToLocalUnsafe(c.gridPosition.position);
                // Damage goes to whatever the damageable grid holds at this piece's cell, which
                // need not be the piece itself; cells with no entry are skipped and not counted.
                var target = grid[localPos];

                if (target == null)
                {
                    continue;
                }
                
                if(!target.isCage)
                {
                    target.isDamagesNeighbors = true;
                }
                
                target.DamagedBy(new Damager()
                {
                    type = DamagerType.SuperGem,
                    uid = damagerUid
                });
                target.ReplaceColorId(c.colorId.value);
                var duration = TrailController.CalculateDuration(position, target.gridPosition.position);
                // With a fuse time of 0.2 and a travel time of 0.3 the target waits 0.5, while its
                // trail entity is delayed only by the 0.2 fuse, so the target's delay covers the
                // trail's start plus its travel.
                target.ReplaceAnimationDelay(fuseTime + duration);

                pool.CreateEntity()
                    .AddSuperGemTrail(position, target.gridPosition.position, TrailType.ColorRemover)
                    .AddAnimationDelay(fuseTime)
                    .AddColorId(c.colorId.value);

                removedCount++;
            }
        }

        // addScore may be null; the damage still happens but no score is reported.
        if (addScore != null)
        {
            addScore(new ScoreEvent(ScoreEventType.ColorRemover, removedCount));
        }
    }
    
    private int GetMostAbundantColor()
    {
        var colored = pool.GetEntities(
            Matcher.AllOf(
                CoreMatcher.GridPosition,
                CoreMatcher.ColorId
            )
        ).InActiveArea(pool.activeArea);
        var colorsFound = CreateColorPresentIndex(colored);
        return ExtractMostOccuringColorFrom(colorsFound);
    }
    
    private static Dictionary<int, int> CreateColorPresentIndex(Entity[] colored)
    {
        // create an index of all the colors present on the board
        var colorCountMap = new Dictionary<int, int>();
        
        foreach (var e in colored)
        {
            var colorValue = e.colorId.value;

            if(colorCountMap.ContainsKey(colorValue))
            {
                colorCountMap[colorValue]++;
            }
            else
            {
                colorCountMap[colorValue] = 1;
            }
        }
        
        return colorCountMap;
    }

    private static int ExtractMostOccuringColorFrom(Dictionary<int, int> colorsFound)
    {
        // find which are the colors with most gems, make a list 
        var colorValue = 0;
        var highestColorCount = new List<int>();
                    
        foreach (var colorCount in colorsFound)
        {
            var count = colorCount.Value;

            if (count > colorValue)
            {
                highestColorCount.Clear();
            }

            if (count >= colorValue)
            {
                highestColorCount.Add(colorCount.Key);
                colorValue = count;
            }
        }

        // if there is a tie, get a random color with more gems count from the list
        var colorTarget = highestColorCount.Count > 0 ? highestColorCount[GameRandom.core.RandomInt(0, highestColorCount.Count)] : -1;
        return colorTarget;
    }
}
