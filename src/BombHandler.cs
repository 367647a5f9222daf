/*
 * Damages the pieces reached by one-step lines in four directions from the activation cell,
 * skipping that cell, and reports the hit count as a Bomb score event.
 */
using System;
using System.Collections.Generic;
using Entitas;


public class BombHandler : ISupergemHandler
{
    public readonly Pool pool;
    public readonly IntVector2 activationPosition;

    public BombHandler(Pool pool, IntVector2 activationPosition)
    {
        this.pool = pool;
        this.activationPosition = activationPosition;
    }

    public void Execute(Action<ScoreEvent> addScore)
    {
        // A set with EntityEqualityComparer, so a piece reached by two lines is damaged and
        // counted once.
        var damaged = new HashSet<Entity>(EntityEqualityComparer.comparer);
        SuperGemHelper.DamageLine(pool, damaged, activationPosition, new IntVector2(1, 0), 1);
        SuperGemHelper.DamageLine(pool, damaged, activationPosition, new IntVector2(0, 1), 1);
        SuperGemHelper.DamageLine(pool, damaged, activationPosition, new IntVector2(1, 1), 1);
        SuperGemHelper.DamageLine(pool, damaged, activationPosition, new IntVector2(1, -1), 1);

        var damagerUid = DamagerUidGenerator.Next;
        var count = 0;
        foreach (var e in damaged)
        {
            if (e.gridPosition.position != activationPosition)
            {
                // All hits share one damager uid drawn before the loop.
                e.DamagedBy(new Damager { type = DamagerType.SuperGem, uid = damagerUid });
                count++;
            }
        }

        // A null callback skips scoring; the damage is still applied.
        if (addScore != null) addScore (new ScoreEvent(ScoreEventType.Bomb, count));
    }

}
