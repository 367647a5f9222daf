/*
 * Moves a piece's view to the position stored in its update-view-position component, using that
 * component's own delay and duration. It does this by queuing a swap animation in the
 * MoveItemLover phase. Item lovers and bandits are excluded; bandits are animated by
 * AnimateBanditSystem.
 */
using System.Collections.Generic;
using Entitas;

public class AnimateUpdateViewSystem : ISetPool, IReactiveSystem, IEnsureComponents, IExcludeComponents
{
    Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.UpdateViewPosition.OnEntityAdded(); } }

    public IMatcher ensureComponents { get { return Matcher.AllOf(CoreMatcher.PieceViewController, CoreMatcher.GridPosition); } }
    public IMatcher excludeComponents { get { return Matcher.AnyOf(CoreMatcher.ItemLover, CoreMatcher.Bandit); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var e in entities)
        {
            var pos = e.updateViewPosition.position;
        
            var updatePosition = e.updateViewPosition;
            // The SwapAnimation is used here for a plain move; its timing comes from the
            // component, not from AnimationDurations.
            var anim = new SwapAnimation(pos, e.pieceViewController.viewController, AnimationPhase.MoveItemLover, restore: false, delay: updatePosition.delay, duration: updatePosition.duration);
            _pool.QueueAnimation(anim);
        }
    }

}
