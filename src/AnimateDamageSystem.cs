/*
 * Queues damage visuals for entities whose health changed. Non-boss pieces react to Damaged being
 * added, and bosses react to having Boss, view and Health together. Entities targeted by a
 * companion or marked for Destroy are skipped, and nothing runs before the user has moved. A view
 * may implement the older damage interface, the newer one or both. Each matching interface gets
 * its own Despawn-phase callback after the entity's animation delay.
 */
using System.Collections.Generic;
using Entitas;

public class AnimateDamageSystem : ISetPool, IMultiReactiveSystem,
  IReactiveExecuteSystem, IEnsureComponents, IExcludeComponents
{
  Pool _pool;
  void ISetPool.SetPool (Pool pool) {
      _pool = pool;
  }
  public TriggerOnEvent[] triggers { get { return new [] {
        Matcher.AllOf(
          CoreMatcher.PieceViewController,
          CoreMatcher.Damaged
        ).NoneOf(CoreMatcher.Boss).OnEntityAdded(),
        Matcher.AllOf(
          CoreMatcher.Boss,
          CoreMatcher.PieceViewController,
          CoreMatcher.Health
        ).OnEntityAdded()
      }; } }
      
  public IMatcher ensureComponents { get { return CoreMatcher.Health; } }
  public IMatcher excludeComponents {
    get { 
      return Matcher.AnyOf(
        CoreMatcher.TargetedByCompanion,
        CoreMatcher.Destroy
      ); 
    }
  }

  public void Execute (List<Entity> entities) {
    // Before the first user move, no damage animations are queued at all.
    if (_pool.HasUserMoved()) {
      foreach (var entity in entities) {
        {
          var viewControllerOLD = entity.pieceViewController.viewController as IDamagableControllerOLD;
          if (viewControllerOLD != null) {
            float delay = entity.hasAnimationDelay ? entity.animationDelay.value : 0;
            // Health is read now and captured by the closure, so the callback shows this value
            // even if health changes before it runs.
            var newHealth = entity.health.value;
            // When initial health is known, the older view receives it together with the new
            // health.
            if (entity.hasInitialHealth) {
              var initialHealth = entity.initialHealth.value;
              _pool.QueueAnimation(new DelayedCallbackAnimation(AnimationPhase.Despawn, delay, ()=> {
                viewControllerOLD.Damage(newHealth, initialHealth);
              }));
            }
            else {
              _pool.QueueAnimation(new DelayedCallbackAnimation(AnimationPhase.Despawn, delay, ()=> {
                viewControllerOLD.Damage(newHealth);
              }));
            }
          }
        }

        {
          var viewController = entity.pieceViewController.viewController as IDamagableController;
          if (viewController != null) {
            float delay = entity.hasAnimationDelay ? entity.animationDelay.value : 0;
            var newHealth = entity.health.value;
            // The newer interface gets the health set before the damage effect plays inside the
            // same callback.
            _pool.QueueAnimation(new DelayedCallbackAnimation(AnimationPhase.Despawn, delay, ()=> {
              viewController.SetHealth(newHealth);
              viewController.Damage();
            }));
          }
        }
      }
    }
  }
}
