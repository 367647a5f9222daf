using Entitas;
using System.Collections.Generic;

/// <summary>
/// When a soul entity flies up, the first one lands on the board and
/// destroys the companion gem. All other souls need to disappear.
/// </summary>
public class AnimateDespawnAdditionalCompanionSoulsSystem : ISetPool,
  IReactiveSystem,
  IReactiveExecuteSystem,
  IEnsureComponents,
  IExcludeComponents
{
  Pool _corePool;

  public AnimateDespawnAdditionalCompanionSoulsSystem() { }

  public TriggerOnEvent trigger { get { return CoreMatcher.CompanionGemSoul.OnEntityAdded(); } }
  public IMatcher ensureComponents { get { return Matcher.AllOf(CoreMatcher.CompanionGemViewController); } }
  public IMatcher excludeComponents { get { return CoreMatcher.SoulDestination; } }
  
  public void SetPool (Pool pool) {
    _corePool = pool;
  }

  public void Execute (List<Entity> entities) {
    foreach (var entity in entities) {
      var companionGemViewController = entity.companionGemViewController.viewController;
      var despawnAnimation = new GenericActionAnimation(
        AnimationPhase.CompanionGemPlacement,
        () => companionGemViewController.Despawn());
      _corePool.QueueAnimation(despawnAnimation);
    }
  }
}
