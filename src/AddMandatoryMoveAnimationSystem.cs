/*
 * Shows a finger hint for a mandatory move. When a MandatoryMove component is added with annotate
 * set, Execute builds a parent object at the move's start cell under a shared container. It gives
 * that parent an animated sprite child whose trigger points toward the target cell, then stores
 * the child in the pool as the mandatory-move view. Initialize must run before Execute, because it
 * finds or creates the container that every hint is parented to. The animator controller is loaded
 * once and then reused.
 */
using System.Collections.Generic;
using Entitas;

public class AddMandatoryMoveAnimationSystem : ISetPool, IInitializeSystem, IReactiveSystem, IReactiveExecuteSystem {

  public const string VIEW_CONTAINER_NAME = "AnnotateFinger";

  UnityEngine.Transform _viewContainer;
  Pool _pool;
  UnityEngine.RuntimeAnimatorController _animatorController;

  public TriggerOnEvent trigger { get { return CoreMatcher
      .MandatoryMove.OnEntityAdded(); } }

  UnityEngine.RuntimeAnimatorController animatorController
  {
    get
    {
      // The controller is loaded on first use only, and every later hint reuses the cached one.
      if (_animatorController == null)
      {
        _animatorController = Assets.GetAsset<UnityEngine.RuntimeAnimatorController>("assets/assetbundlesources/coregame/animations/moveannotationfinger/move_annotation_controller.controller");
      }
      return _animatorController;
    }
  }

  public void SetPool (Pool pool) {
    _pool = pool;
  }

  public void Initialize() {
    SetViewContainer();
  }

  public void SetViewContainer()
  {
    // An existing object with this name is reused, so initializing again does not create a second
    // container. A newly created container is parented under the gameboard's extras container, so
    // the pool's gameboardView must already be set.
    var viewContainerGO = UnityEngine.GameObject.Find(VIEW_CONTAINER_NAME);
    if (viewContainerGO == null)
    {
      _viewContainer = new UnityEngine.GameObject(VIEW_CONTAINER_NAME).transform;
      _viewContainer.SetParent(_pool.gameboardView.extrasContainer.transform);
    }
    else
    {
      _viewContainer = viewContainerGO.transform;
    }
  }

  public void Execute (List<Entity> entities) {
    // SingleEntity expects exactly one collected entity per run.
    var mandatoryMove = entities.SingleEntity().mandatoryMove;
    if (mandatoryMove.annotate)
    {
      var go = new UnityEngine.GameObject();
      go.name="finger";
      // The board x and y of the start cell are used directly as world coordinates, and z stays 0.
      go.transform.position = new UnityEngine.Vector3(mandatoryMove.move.from.x, mandatoryMove.move.from.y);
      go.transform.SetParent(_viewContainer);

      var goAnimator = new UnityEngine.GameObject();
      var goSpriteRenderer = goAnimator.AddComponent<UnityEngine.SpriteRenderer>();
      // The Foreground layer with a high sorting order keeps the finger drawn above the pieces it
      // points at.
      goSpriteRenderer.sortingLayerName = "Foreground";
      goSpriteRenderer.sortingOrder = 100;

      var animator = goAnimator.AddComponent<UnityEngine.Animator>();
      animator.runtimeAnimatorController = animatorController;
      animator.applyRootMotion = false;
      animator.SetTrigger( GetTrigger(mandatoryMove.move) );
      goAnimator.transform.SetParent(go.transform);

      _pool.SetMandatoryMoveView(goAnimator);
    }
  }

  /// <summary>
  /// A shared row means a horizontal hint, otherwise a vertical one. For example, (3,2) to (4,2)
  /// gives "Right" and (3,2) to (3,1) gives "Down". Equal coordinates fall to "Left" or "Down"
  /// because of the &gt;= tests.
  /// </summary>
  private static string GetTrigger(MandatoryMove move)
  {
    if (move.from.y == move.to.y)
    {
      return move.from.x >= move.to.x ? "Left" : "Right";
    }
    else
    {
      return move.from.y >= move.to.y ? "Down" : "Up";
    }
  }
}
