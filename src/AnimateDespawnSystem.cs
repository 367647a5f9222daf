/*
 * Hands the destroy animation of each piece newly marked for destruction to the pool's animation
 * queue, after wiring in the piece's view controller and delay. Pieces targeted by a companion or
 * with a custom despawn animation are skipped, and only entities carrying both a view controller
 * and a destroy animation are processed.
 */
using System.Collections.Generic;
using Entitas;

public class AnimateDespawnSystem : ISetPool, IReactiveSystem, IEnsureComponents, IExcludeComponents
{
    Pool _pool;

    public TriggerOnEvent trigger
    {
        get { return Matcher.AllOf(CoreMatcher.GridPosition, CoreMatcher.Destroy).OnEntityAdded(); }
    }

    public IMatcher excludeComponents
    {
        get { return Matcher.AnyOf(CoreMatcher.TargetedByCompanion, CoreMatcher.CustomDespawnAnimation); }
    }

    public IMatcher ensureComponents
    {
        get { return Matcher.AllOf(CoreMatcher.PieceViewController, CoreMatcher.DestroyAnimation); }
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
		foreach (var entity in entities)
		{
			var animation = entity.destroyAnimation.value;
			var pieceAnimation = (PieceAnimation) animation;
			pieceAnimation.viewController = entity.pieceViewController.viewController;

            pieceAnimation.delay = !entity.hasAnimationDelay ? 0f : entity.animationDelay.value;

			_pool.QueueAnimation(animation);
		}
    }
}
