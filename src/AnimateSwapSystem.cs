/*
 * Queues a Swap-phase animation that moves each swapped piece's view to its swap target once the
 * piece has a view controller.
 */
using System.Collections.Generic;
using Entitas;

public class AnimateSwapSystem : ISetPool, IReactiveSystem
{
    Pool _pool;

    public TriggerOnEvent trigger { get { return Matcher.AllOf(CoreMatcher.Swap, CoreMatcher.PieceViewController).OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var e in entities)
        {
            var viewController = e.pieceViewController.viewController;
            // The 1.0 is overwritten at once by the configured swap duration.
            var duration = 1.0f;

            duration = AnimationDurations.instance.swap;
            // For merge swaps only the selected piece is animated, while regular swaps animate
            // every triggered piece; both branches queue the same animation.
            if (e.swap.type == SwapType.MergeSwap)
            {
                if (e.isSelected)
                {
                    _pool.QueueAnimation(new SwapAnimation(e.swap.to, viewController, AnimationPhase.Swap, restore: false, duration: duration));
                }
            }
            else
            {
                _pool.QueueAnimation(new SwapAnimation(e.swap.to, viewController, AnimationPhase.Swap, restore: false, duration: duration));
            }
        }
    }
}
