/*
 * Damages every live, matchable colored piece of targetColor in the active area, sends a trail to
 * each from position and reports the count as a color remover score. Each hit piece shares one
 * damager uid and gets neighbor damage unless it is a cage. It also waits the remover's fuse time
 * plus the trail's travel time.
 */
using System;
using Entitas;
using Alsanor.Services.ErrorAnalytics;
using System.Linq;

public class ColorRemoverHandler: ISupergemHandler
{
    public readonly Pool pool;
    public readonly int targetColor;
    public readonly IntVector2 position;
    
    public ColorRemoverHandler(Pool pool, int targetColor, IntVector2 position)
    {
        this.targetColor = targetColor;
        this.pool = pool;
        this.position = position;
    }

    public void Execute( Action<ScoreEvent> addScore )
    {
        ErrorAnalytics.AddBreadcrumb("Activate color remover");
        
        var grid = DamageableGrid.Create(pool);

        // Pieces flagged for destruction or matchable-disabled are left out, so a piece already
        // being removed is neither hit again nor scored.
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

        var colorRemover = pool.GetEntities(
            Matcher.AllOf(
                CoreMatcher.ColorRemover,
                CoreMatcher.GridPosition
            )
        ).SingleOrDefault(e => e.gridPosition.position == position);
        // SingleOrDefault gives null when no color remover sits at position, and the fuse then
        // stays 0; more than one match throws.
        float fuseTime = 0f;
        if(colorRemover != null)
        {
            fuseTime = colorRemover.hasAnimationDelay ? colorRemover.animationDelay.value : 0;
        }
        
        
        foreach (var c in colored)
        {
            if (c.colorId.value == targetColor)
            {
                var localPos = grid.grid.GlobalToLocalUnsafe(c.gridPosition.position);
                // The grid's entity at the piece's cell takes the damage; empty cells are skipped
                // and not counted.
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
                target.ReplaceAnimationDelay(fuseTime + duration);

                pool.CreateEntity()
                    .AddSuperGemTrail(position, target.gridPosition.position, TrailType.ColorRemover)
                    .AddAnimationDelay(fuseTime)
                    .AddColorId(c.colorId.value);

                removedCount++;
            }
        }

        if (addScore != null)
        {
            addScore(new ScoreEvent(ScoreEventType.ColorRemover, removedCount));
        }
    }
}
