/*
 * Turns each added SuperGemTrail into a visual trail. The trail's board endpoints become world
 * vectors, and the end point can be stretched well past the target. The line-remover or
 * color-remover trail prefab is instantiated at once, and a Despawn-phase delayed callback is
 * queued to spawn the trail after the entity's animation delay. Any other trail type produces
 * nothing.
 */
using System.Collections.Generic;
using Entitas;
using System;

public class AnimateActivateSuperGemSystem : ISetPool,
    IReactiveSystem,
    IReactiveExecuteSystem
{
  Pool _pool;

  public AnimateActivateSuperGemSystem() { }

  public TriggerOnEvent trigger { get { return CoreMatcher.SuperGemTrail.OnEntityAdded(); } }

  public void SetPool (Pool pool) {
    _pool = pool;
  }

  public void Execute (List<Entity> entities) {
    foreach(var entity in entities) {
      var superGemTrail = entity.superGemTrail;

      var from = new UnityEngine.Vector3(superGemTrail.from.x, superGemTrail.from.y);
      var to = new UnityEngine.Vector3(superGemTrail.to.x, superGemTrail.to.y);

      // When the target position is ignored, the end point is pushed ten steps further along the
      // move, so the trail runs off the board. For example, from (2,5) to (3,5) gives to.x = 3 +
      // 1*10 = 13.
      if (superGemTrail.ignoreToPosition)
      {
        // A row difference under 0.001 counts as horizontal, which allows for float error.
        var moveToLeftOrRight = Math.Abs(from.y - to.y) < 0.001f;
        if(moveToLeftOrRight)
        {
          var moveLeft = to.x - from.x;
          to.x += moveLeft*10;
        }
        else
        {
          var moveDown = to.y - from.y;
          to.y += moveDown*10;
        }
      }

      float delay = entity.hasAnimationDelay ? entity.animationDelay.value : 0;
      if (superGemTrail.type == TrailType.LineRemover)
      {
        // The prefab is instantiated now, but it is only spawned when the queued callback runs.
        var controller = Assets.Instantiate<UnityEngine.GameObject>(
          "assets/assetbundlesources/coregame/gemprefabs/supergems/lineremover/supergemlineremovertrail.prefab"
        ).GetComponent<SuperGemTrailController>();
        _pool.QueueAnimation(new DelayedCallbackAnimation(AnimationPhase.Despawn, delay, ()=>{
          controller.Spawn(from, to);
        }));
      }
      else if (superGemTrail.type == TrailType.ColorRemover)
      {
        var controller = Assets.Instantiate<UnityEngine.GameObject>(
          "assets/assetbundlesources/coregame/gemprefabs/supergems/colorremover/supergemcolorremovertrail.prefab"
        ).GetComponent<SuperGemTrailController>();
        // Color remover trails take the entity's color, so such entities must have a colorId.
        controller.SetColor(entity.colorId.value);
        _pool.QueueAnimation(new DelayedCallbackAnimation(AnimationPhase.Despawn, delay, ()=>{
          controller.Spawn(from, to);
        }));
      }
    }
  }
}
