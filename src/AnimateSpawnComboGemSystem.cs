/*
 * When a piece becomes a combo supergem with a view, one spawn animation is built per entity. Each
 * shows the replaced piece changing at its grid position and plays the conversion sound. The
 * animations are queued as a LastHurrah loop spaced by comboSupergemSpawnDelay. A delayed callback
 * of delayAfterComboSupergemsSpawned is queued after the loop, which adds a pause once the spawns
 * finish.
 */
using System.Collections.Generic;
using Entitas;

public class AnimateSpawnComboGemSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem, IEnsureComponents
{
  Pool _pool;

  public AnimateSpawnComboGemSystem() { }

  public TriggerOnEvent trigger { get { return Matcher.AllOf(CoreMatcher.ComboSupergem, CoreMatcher.PieceViewController).OnEntityAdded(); } }
  public IMatcher ensureComponents { get { return Matcher.AllOf(CoreMatcher.GridPosition, CoreMatcher.ReplacedPiece); } }

  public void SetPool (Pool pool) {
    _pool = pool;
  }

  public void Execute (List<Entity> entities) {
    var count = entities.Count;
    // The array is sized to the batch, so index i always holds entity i's animation.
    var spawnAnimations = new TweenAnimation[count];
    for (int i = 0; i < entities.Count; i++) 
    {
      var entity = entities[i];
      var spawnAnimation = new SuperComboGemSpawnAnimation(_pool, entity.gridPosition.position,
        entity.replacedPiece.replacedPiece, entity.pieceViewController.viewController);
      spawnAnimation.sound = SoundEffectName.LastHurrahSuperGemConversion;
      spawnAnimations[i] = spawnAnimation;
    }
    var animationLoop = new AnimationLoop(AnimationPhase.LastHurrah, spawnAnimations, AnimationDurations.instance.comboSupergemSpawnDelay);
    _pool.QueueAnimation(animationLoop);
    // This callback carries no action and only adds a pause to the LastHurrah phase after the
    // loop.
    _pool.QueueAnimation(new DelayedCallbackAnimation(AnimationPhase.LastHurrah, AnimationDurations.instance.delayAfterComboSupergemsSpawned));
  }
}
