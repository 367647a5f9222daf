/*
 * When a piece gets an undo-swap, queues an animation in the UndoSwap phase that moves its view to
 * the other piece's position. It uses the standard swap duration.
 */
using System.Collections.Generic;
using Entitas;

public class AnimateUndoSwapSystem : ISetPool, IReactiveSystem
{
    Pool _pool;

    public TriggerOnEvent trigger { get { return Matcher.AllOf(CoreMatcher.UndoSwap, CoreMatcher.PieceViewController).OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var e in entities)
        {
            var undoSwapComponent = e.undoSwap;
            var posOfPieceB = undoSwapComponent.to;
            var viewControllerOfPieceA = e.pieceViewController.viewController;
            // Unlike the forward swap, this passes restore: true.
            _pool.QueueAnimation(new SwapAnimation(posOfPieceB, viewControllerOfPieceA, AnimationPhase.UndoSwap, restore: true, duration: AnimationDurations.instance.swap));
        }
    }
}
