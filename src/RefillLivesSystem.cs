/*
 * Refills lives over time, running each frame against the meta pool's lives component, and does
 * nothing without the component or while unlimited lives last. isFull works as a phase flag: when
 * it is set and the count drops below max, a refill is scheduled one interval ahead and the flag
 * is cleared; when it is clear, reaching max sets it again, and once the refill time has passed,
 * lives are added and the next refill is scheduled.
 */
using System;
using Entitas;
using UnityEngine;

public class RefillLivesSystem : ISetPool, IExecuteSystem
{
    private Pool _metaPool;
    private MetaGameConfig _config;

    public RefillLivesSystem(MetaGameConfig config)
    {
        _config = config;
    }

    public void SetPool(Pool metaPool)
    {
        _metaPool = metaPool;
    }

    public void Execute()
    {
        if (LivesComponentExtension.HasUnlimitedLives(_metaPool))
        {
            return;
        }
        if (!_metaPool.hasLives)
        {
            return;
        }

        if (_metaPool.lives.isFull)
        {
            if (_metaPool.lives.value < _metaPool.lives.max)
            {
                SetRefillTime(
                    TimeService.UtcNow.AddSeconds(_config.live_refill_time)
                );
            }
        }
        else
        {
            if (_metaPool.lives.value >= _metaPool.lives.max)
            {
                SetLivesFull();
                return;
            }

            float secondsSinceLastRefill = (float)(TimeService.UtcNow - _metaPool.lives.nextRefillTime).TotalSeconds;

            if (secondsSinceLastRefill >= 0)
            {
                // With a 300 second interval and 700 seconds past the refill time, this gives 1 +
                // 2 = 3 lives and a remainder of 100, so the next refill is 200 seconds from now.
                int livesToAdd = 1 + Mathf.FloorToInt(secondsSinceLastRefill / _config.live_refill_time);
                float secondsSinceLastRefreshAfterComputingAmountOfLives = secondsSinceLastRefill % _config.live_refill_time;

                DateTime nextRefillAt = TimeService.UtcNow.AddSeconds((_config.live_refill_time - secondsSinceLastRefreshAfterComputingAmountOfLives));
                AddLives(livesToAdd, nextRefillAt);
            }
        }



    }

    public void AddLives(int value, DateTime nextRefillTime)
    {
        int newValue = Mathf.Clamp(_metaPool.lives.value + value, 0, _metaPool.lives.max);
        // isFull is computed from the count before adding, which is below max on this path, so it
        // stays false until the next Execute sees the full count.
        _metaPool.ReplaceLives(newValue, _metaPool.lives.max, nextRefillTime, _metaPool.lives.unlimitedLivesEndTime, _metaPool.lives.value >= _metaPool.lives.max);
    }

    public void SetRefillTime(DateTime nextRefillTime)
    {
        _metaPool.ReplaceLives(_metaPool.lives.value, _metaPool.lives.max, nextRefillTime, _metaPool.lives.unlimitedLivesEndTime, false);
    }

    public void SetLivesFull()
    {
        _metaPool.ReplaceLives(_metaPool.lives.value, _metaPool.lives.max, _metaPool.lives.nextRefillTime, _metaPool.lives.unlimitedLivesEndTime, true);
    }
}
