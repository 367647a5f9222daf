/*
 * Fires unlimited lasers both ways along the column and the row through activationPos, then
 * damages everything they collect with one damager uid. The set's entity comparer keeps the piece
 * at the crossing from being counted twice. Unlike a single line remover, this also damages the
 * piece at activationPos.
 */
using System;
using System.Collections.Generic;
using Entitas;

using Entitas.Unity.VisualDebugging;
using UnityEngine;
using UnityEngine.Experimental.UIElements;
using Alsanor.Services.ErrorAnalytics;

public class LineRemoverCombinationHandler : ISupergemHandler
{
    public readonly Pool pool;
    public readonly IntVector2 activationPos;
    public LineRemoverCombinationHandler(Pool pool, IntVector2 activationPos)
    {
        this.pool = pool;
        this.activationPos = activationPos;
    }

    public void Execute( Action<ScoreEvent> addScore)
    {
        ErrorAnalytics.AddBreadcrumb("Activate line remover");
        
        var damaged = new HashSet<Entity>(EntityEqualityComparer.comparer);
        SuperGemHelper.DamageLine(pool, damaged, activationPos, new IntVector2(0, 1));
        SuperGemHelper.DamageLine(pool, damaged, activationPos, new IntVector2(1,0));

        var uid = DamagerUidGenerator.Next;
        var count = 0;
        foreach (var e in damaged)
        {      
            e.DamagedBy(new Damager()
            {
                type = DamagerType.SuperGem,
                uid = uid
            });
            count++;
        }
        
        if(addScore != null)
        {
            addScore(new ScoreEvent(ScoreEventType.LineBreakerPlusLineBreaker, count));
        }
    }
}
