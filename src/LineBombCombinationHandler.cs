using System;
using System.Collections.Generic;
using Entitas;
using Alsanor.Services.ErrorAnalytics;

public class LineBombCombinationHandler : ISupergemHandler
{
    public readonly Pool pool;
    public readonly IntVector2 position;

    public LineBombCombinationHandler(Pool pool, IntVector2 position)
    {
        this.pool = pool;
        this.position = position;
    }

    private static IntVector2 horizontal = new IntVector2(1, 0);
    private static IntVector2 vertical = new IntVector2(0, 1);

    public void Execute( Action<ScoreEvent> addScore )
    {
        ErrorAnalytics.AddBreadcrumb("Activate line/bomb remover");
        // Rings of three rows and three columns
        // in the middle row remove column as laser
        // in the middle column remove row as laser
        // remove everything else in a 3x3 kernel
        var damaged = new HashSet<Entity>(EntityEqualityComparer.comparer);
        for (int i = 0; i < 3; i++)
        {
            SuperGemHelper.DamageLine(pool, damaged, new IntVector2(position.x, position.y - 1 + i), horizontal);
            SuperGemHelper.DamageLine(pool, damaged, new IntVector2(position.x - 1 + i, position.y), vertical);
        }

        // everything in the radar gets bomb damages:
        var uid = DamagerUidGenerator.Next;
        var count = 0;
        foreach (var e in damaged)
        {
            if(e.gridPosition.position != position)
            {
                e.DamagedBy(new Damager()
                {
                    type = DamagerType.SuperGem,
                    uid = uid
                });
                count++;
            }
        }
        
        if(addScore != null)
        {
            addScore(new ScoreEvent(ScoreEventType.LineBreakerPlusBomb, count));
        }
    }
}
