/*
 * Starts a five-second match hint countdown on the countdown entity whenever none is running,
 * setting the flag so it starts only once.
 */
using Entitas;

public class StartMatchHintTimerSystem : ISetPool, IExecuteSystem
{
    public const float MATCH_HINT_DELAY = 5f;

    Pool _pool;

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute()
    {
        if (!_pool.hasMatchHintCountdown)
        {
            _pool.hasMatchHintCountdown = true;
            _pool.matchHintCountdownEntity.AddTimer(MATCH_HINT_DELAY);
        }
    }
}
