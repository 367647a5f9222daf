/*
 * When an entity with a CompanionAttack gets Activated, one CompanionAttackAnimation is built per
 * attack from its primary and secondary targets. All of them are queued as a single sequence in
 * the CompanionAttack phase. Each target entity becomes a Target snapshot of its grid position,
 * view, destroy animation, destroy flag, health and piece type. A boss target is first redirected
 * to the boss entity that carries the view controller info. An attack whose primary target is
 * missing is logged and skipped, while the other attacks still play.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

/// <summary>
/// This system creates tween animations that perform the full
/// companion attacks, that can target multiple targets and deplete
/// the companions health.
/// </summary>
public class AnimateCompanionAttackSystem : ISetPool,
  IReactiveSystem,
  IReactiveExecuteSystem,
  IEnsureComponents
{
  const int ITEM_LOVER_LAYER_ID = 1;
  Pool _pool;

  public TriggerOnEvent trigger { get { return CoreMatcher.Activated.OnEntityAdded(); } }
  public IMatcher ensureComponents { get { return CoreMatcher.CompanionAttack; } }

  public void SetPool (Pool pool) {
    _pool = pool;
  }

  public void Execute (List<Entity> entities) {
    // Animations are collected across the whole batch, so all attacks triggered together end up in
    // one sequence.
    var animations = new List<ITweenAnimation> ();

    for (int i = 0; i < entities.Count; i++) {
      var entity = entities[i];
      var attackComponent = entity.companionAttack;

      var family = attackComponent.companionType.GetCompanionFamily();
      var possibleTargets = GetPossibleTargetsForFamily(family);
      if (possibleTargets == null) {
        NLog.Log.Error("Cannot play companion attack animation for companion family" + family);
        continue;
      }

      var primaryTarget = GetPrimaryTarget(attackComponent.primaryTarget);
      if (!primaryTarget.HasValue) {
        NLog.Log.Error("Primary target not found at position: " + attackComponent.primaryTarget);
        continue;
      }
      // Secondary targets go through the same conversion and keep their original order.
      var secondaryTargets = GetSecondaryTargets(attackComponent);
      animations.Add(
        new CompanionAttackAnimation(
          attackComponent.companionType, 
          primaryTarget.Value, 
          secondaryTargets.ToArray(), 
          _pool
        )
      );
    }
    QueueAnimations(animations);
  }

  /// <summary>
  /// Builds the snapshot for one target entity, which needs gridPosition, pieceViewController,
  /// destroyAnimation and health. Values such as health are read now, so the animation shows the
  /// state at the moment this system runs, not when it plays.
  /// </summary>
  private CompanionAttackAnimation.Target? GetPrimaryTarget(Entity target) {
      if (target.hasBoss)
      {
        // since the attack target was determined from the body parts
        // of a boss, search for the part that was designated as
        // primary target by it's view
        target = FindPrimaryEntityForBoss(target);
      }
      // Gem is the fallback when the target has no piece type, and a warning is logged.
      PieceType pieceType = PieceType.Gem;
      if (target.hasPieceType)
      {
        pieceType = target.pieceType.value; 
      }
      else 
      {
        NLog.Log.Warn("Unable to determine piecetype of attack target: " + target);
      }
      var animationTarget = new CompanionAttackAnimation.Target(
        target.gridPosition.position,
        target.pieceViewController.viewController,
        target.destroyAnimation.value,
        target.flagDestroy,
        target.health.value,
        pieceType
      );
      return animationTarget;
  }

  private List<CompanionAttackAnimation.Target> GetSecondaryTargets(CompanionAttackComponent companionAttack) {
    var secondaryTargets = new List<CompanionAttackAnimation.Target>();
    for (int i = 0; i < companionAttack.secondaryTargets.Length; i++)
    {
      // Each secondary target uses the primary-target conversion, so boss parts are redirected the
      // same way.
      var secondaryTarget = GetPrimaryTarget(companionAttack.secondaryTargets[i]);
      if (secondaryTarget.HasValue) {
        secondaryTargets.Add(secondaryTarget.Value);
      }
    } 
    return secondaryTargets;
  }

  /// <summary>
  /// Nothing is queued when no attack produced an animation, so an empty sequence never enters the
  /// queue.
  /// </summary>
  private void QueueAnimations(List<ITweenAnimation> animations) { 
    if (animations.Count > 0) {
      var sequence = new SequencedAnimation(animations, AnimationPhase.CompanionAttack);
      _pool.QueueAnimation(sequence);
    }
  }

  private List<Entity> GetPossibleTargetsForFamily(CompanionFamily family) {
    var targets = _pool.GetEntities(CompanionFamilyExtension.TargetMatcher(family));
    return new List<Entity>(targets);
  }

  /// <summary>
  /// A boss is made of several entities that share one boss id. The first entity with that id
  /// flagged as BossViewControllerInfo is returned. If none is found, a warning is logged and null
  /// is returned.
  /// </summary>
  private Entity FindPrimaryEntityForBoss(Entity bossEntity) {
    var id = bossEntity.boss.id;
    var entities = _pool.GetEntities(CoreMatcher.Boss);
    foreach(var entity in entities) {
      if (entity.boss.id != id) {
        continue;
      }
      if (entity.isBossViewControllerInfo) {
        return entity;
      }
    }
    NLog.Log.Warn("Couldn't find primary entity of boss!");
    return null;
  }
}
