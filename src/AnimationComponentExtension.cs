/*
 * Treats the pool's animation component as a queue of rounds. QueueAnimation appends to the last
 * round, creating the component and the first round when missing. DeQueueAnimations removes and
 * returns the first round. AnimationQueueSystem opens new rounds between frames.
 */
using Entitas;
using System.Collections.Generic;

public static class AnimationComponentExtension
{
    public static void QueueAnimation(this Pool pool, ITweenAnimation animation)
    {
        if (!pool.hasAnimation)
        {
            pool.SetAnimation(new List<List<ITweenAnimation>>());
        }

        var animationQuerue = pool.animation.animations;
        var tailIndex = animationQuerue.Count - 1;
        if (animationQuerue.Count == 0)
        {
            tailIndex = 0;
            animationQuerue.Add(new List<ITweenAnimation>());
        }

        var tail = animationQuerue[tailIndex];
        tail.Add(animation);

        // Replacing the component, even with the same list, raises the change events that
        // PlayAnimationsSystem's Animation trigger reacts to.
        pool.ReplaceAnimation(animationQuerue);
    }

    public static List<ITweenAnimation> DeQueueAnimations(this Pool pool)
    {
        // Returns null when no rounds remain, which PlayAnimationsSystem treats as the end of
        // playback; the animation component must exist.
        List<ITweenAnimation> animations = null;
        var animationDeque = pool.animation.animations;
        if (animationDeque.Count > 0)
        {
            animations = animationDeque[0];
            animationDeque.RemoveAt(0);
            pool.ReplaceAnimation(animationDeque);
        }

        return animations;
    }
}
