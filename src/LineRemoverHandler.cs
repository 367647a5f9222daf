/*
 * Clears one full row or column through activationPosition with a two-way laser. It then damages
 * each collected piece except the one at activationPosition and reports that number as a line
 * breaker score.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class LineRemoverHandler : ISupergemHandler
{
    public readonly Pool pool;

    public readonly IntVector2 activationPosition;
    
    public readonly LineRemoveOrientation orientation;

    public LineRemoverHandler(Pool pool, IntVector2 activationPosition, LineRemoveOrientation orientation)
    {
        this.activationPosition = activationPosition;
        this.pool = pool;
        this.orientation = orientation;
    }

    public void Execute( Action<ScoreEvent> addScore)
    {
        var damaged = new HashSet<Entity>(EntityEqualityComparer.comparer);
        if(orientation==LineRemoveOrientation.Vertical)
        {
            // int.MaxValue is the unlimited range, which also makes the laser leave a trail
            // entity; any smaller range skips the trail.
            SuperGemHelper.DamageLine(pool, damaged, activationPosition, new IntVector2(0, 1), int.MaxValue);
        }
        else
        {
            SuperGemHelper.DamageLine(pool, damaged, activationPosition, new IntVector2(1,0), int.MaxValue);
        }

        var uid = DamagerUidGenerator.Next;
        var count = 0;
        foreach (var e in damaged)
        {
            if(e.gridPosition.position != activationPosition)
            {
                e.DamagedBy(DamagerType.SuperGem, uid);
                count++;
            }
        }
        
        if(addScore != null)
        {
            addScore(new ScoreEvent(ScoreEventType.LineBreaker, count));
        }
    }
}
