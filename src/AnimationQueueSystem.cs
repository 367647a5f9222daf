/*
 * Each frame, closes the current round by appending an empty list once the last round holds
 * anything. Animations queued in later frames therefore form a new round that plays after earlier
 * ones, and idle frames add no extra empty rounds.
 */
using Entitas;

public class AnimationQueueSystem : ISetPool, IExecuteSystem
{
    Pool _pool;

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute()
    {
        if (_pool.hasAnimation)
        {
            var animationQueue = _pool.animation.animations;
            if (animationQueue.Count > 0)
            {
                var tail = animationQueue[animationQueue.Count - 1];
                if (tail.Count > 0)
                {
                    animationQueue.Add(new System.Collections.Generic.List<ITweenAnimation>());
                }
            }
        }
    }
}
