/*
 * Keeps the player's lives on a single meta entity (count, cap, next refill time, unlimited-lives
 * end time and a full flag), with pool extensions to change them. While unlimited lives are
 * active, SetLivesValue and AddLivesDelta change nothing.
 */
using System;
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Meta]
[SingleEntity]
public class LivesComponent : IComponent
{
    public int value;
    public int max;
    public DateTime nextRefillTime;
    public DateTime unlimitedLivesEndTime;
    public bool isFull;
}

public static class LivesComponentExtension
{
    public static void SetLivesValue(this Pool metaPool, int value)
    {
        if (!HasUnlimitedLives(metaPool)) {
            // Clamps into 0..max and keeps isFull as it was; for example, value 7 with max 5
            // stores 5.
            int newValue = Mathf.Clamp(value, 0, metaPool.lives.max);
            metaPool.ReplaceLives(newValue, metaPool.lives.max, metaPool.lives.nextRefillTime, metaPool.lives.unlimitedLivesEndTime, metaPool.lives.isFull);
        }
    }

    public static void AddLivesDelta(this Pool metaPool, int amount)
    {
        SetLivesValue(metaPool, metaPool.lives.value + amount);
    }

    public static void AddUnlimitedLives(this Pool metaPool, float seconds)
    {
        // Extends from the later of now and the current end time: with 10 minutes left, adding
        // 3600 seconds ends 70 minutes from now; if it has already ended, the new end is 60
        // minutes from now.
        DateTime endDate =
            new DateTime(Math.Max(metaPool.lives.unlimitedLivesEndTime.Ticks,TimeService.UtcNow.Ticks))
                .AddSeconds(seconds);

        // Also refills the count to max and sets isFull.
        metaPool.ReplaceLives(metaPool.lives.max, metaPool.lives.max, metaPool.lives.nextRefillTime, endDate, true);
    }

    public static bool HasUnlimitedLives(this Pool metaPool)
    {
        return metaPool.hasLives && TimeService.UtcNow <= metaPool.lives.unlimitedLivesEndTime;
    }
}
