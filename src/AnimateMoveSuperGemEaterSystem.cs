/*
 * Animates super gem eaters that are not occupied by a bandit whenever the matching component set
 * is added. The view's world position is compared with the grid position to pick a direction along
 * the dominant axis. A MoveSuperGemEaterAnimation toward the grid position is then queued, and
 * nothing is queued when the view already sits there.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class AnimateMoveSuperGemEaterSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem
{
  Pool _pool;

  public AnimateMoveSuperGemEaterSystem() { }  

  void IReactiveExecuteSystem.Execute (List<Entity> entities) {
    foreach (var entity in entities) {
      string direction;

      var currentPosition = entity.pieceViewController.viewController.gameObject.transform.position;

      // The grid position is converted to a Vector3 and compared directly with the view's world
      // position.
      var targetXY = (Vector3)entity.gridPosition.position;

      var moveVec = targetXY - currentPosition;
      if (moveVec != Vector3.zero) {
        // Ties go vertical. For example, a move of (0, -2) gives "Down" and (3, 1) gives "Right".
        if (Math.Abs(moveVec.x) > Math.Abs(moveVec.y)) {
          direction = Math.Sign(moveVec.x) <= 0 ? "Left" : "Right";
        }
        else {
          direction = Math.Sign(moveVec.y) <= 0 ? "Down" : "Up";
        }


        var viewController = (SuperGemEaterController)entity.pieceViewController.viewController;


        var animation = new MoveSuperGemEaterAnimation(
          entity.gridPosition.position, viewController, direction
        );
        _pool.QueueAnimation(animation);
      }
    }

  }

  public TriggerOnEvent trigger { get { 
    return Matcher.AllOf(
      CoreMatcher.PieceViewController,
      CoreMatcher.SuperGemEater,
      CoreMatcher.GridPosition
    ).NoneOf(CoreMatcher.OccupiedByBandit).OnEntityAdded(); } }

  public void SetPool (Pool pool) {
    _pool = pool;
  }
}
