using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class AnimateActivateCompanionGemSystem : ISetPool,
    IReactiveSystem,
    IReactiveExecuteSystem,
    IEnsureComponents
{
  Pool _pool;
  public AnimateActivateCompanionGemSystem() { }

  /// <summary>
  /// Activated is a flag that indicates, that a companion gem has
  /// been activated this move.
  /// </summary>
  public TriggerOnEvent trigger { get { return CoreMatcher.Activated.OnEntityAdded(); } }
  public IMatcher ensureComponents { 
    get { return Matcher.AllOf(
        CoreMatcher.CompanionGem,
        CoreMatcher.PieceViewController); } }

  public void SetPool (Pool pool) {
    _pool = pool;
  }

  /// <summary>
  /// Add a animation that moves the companion gem from its position
  /// towards a companions gem slot while fading out.
  /// If no gem slot for this companion gem is found, simply despawn
  /// the gem.
  /// </summary>
  public void Execute (List<Entity> entities) {
    if (!_pool.hasCompanionControllerLink) {
      NLog.Log.Warn("Companion Controller link not set in pool!");
      return;
    }
    var controller = _pool.companionControllerLink.controller;
    foreach(var entity in entities) {
      var type = entity.companionGem.companionType;
      Vector2? searchPos = controller.SlotPositionForCompanion(type);
      var companionController = (IGemController)entity.pieceViewController.viewController;

      if (searchPos.HasValue) {
        var animation = new ChargeCompanionWithGemAnimation(companionController, searchPos.Value);
        _pool.QueueAnimation(animation);
      } else {
        companionController.Despawn();
      }
      entity.hasCustomDespawnAnimation = true;
    }
  }
}
