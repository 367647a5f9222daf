/*
 * Runs a ColorRemoverEaterHandler at the eater's cell with the given color, then a one-step bomb
 * around the same cell. Each part reports its own score event through the same callback, and the
 * bomb part mirrors BombHandler.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Alsanor.Services.ErrorAnalytics;


public class ColorBombEaterCombinationHandler : ISupergemHandler
{
    public readonly Pool pool;
    public readonly int color;
    public readonly IntVector2 position;

    public ColorBombEaterCombinationHandler(Pool pool, IntVector2 superGemEaterPosition, int color)
    {
        this.pool = pool;
        this.color = color;
        position = superGemEaterPosition;

        // The breadcrumb is logged when the handler is built, even if Execute never runs.
        ErrorAnalytics.AddBreadcrumb("Activate color/bomb eater combination");
    }

    public void Execute(Action<ScoreEvent> addScore)
    {
        // A fresh SupergemActivator is created here rather than taken from a caller.
        var supergemActivator = new SupergemActivator();
        supergemActivator.Activate(new ColorRemoverEaterHandler(pool, position,color), addScore);
        ExecuteBomb(addScore);
    }

    public void ExecuteBomb(Action<ScoreEvent> addScore)
    {
        // The set drops repeated hits, the centre cell is skipped, and all hits share one damager
        // uid.
        var damaged = new HashSet<Entity>(EntityEqualityComparer.comparer);
        SuperGemHelper.DamageLine(pool, damaged, position, new IntVector2(1, 0), 1);
        SuperGemHelper.DamageLine(pool, damaged, position, new IntVector2(0, 1), 1);
        SuperGemHelper.DamageLine(pool, damaged, position, new IntVector2(1, 1), 1);
        SuperGemHelper.DamageLine(pool, damaged, position, new IntVector2(1, -1), 1);

        var damagerUid = DamagerUidGenerator.Next;
        var count = 0;
        foreach (var e in damaged)
        {
            if (e.gridPosition.position != position)
            {
                e.DamagedBy(new Damager { type = DamagerType.SuperGem, uid = damagerUid });
                count++;
            }
        }

        if (addScore != null) addScore(new ScoreEvent(ScoreEventType.Bomb, count));
    }
}
