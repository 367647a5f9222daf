/*
 * Animates an item lover toward its updated view position. It runs when the item lover has a view,
 * an item lover component and a grid position, provided it has an UpdateViewPosition and is not
 * swapping. The view's current world position is compared with the target to pick a direction
 * along the dominant axis. Jump flags then choose the move action and sorting layers, and a
 * MoveItemLoverAnimation is queued. Nothing is queued when the view already sits at the target.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using System;

public class AnimateMoveItemLoverSystem : ISetPool,
    IReactiveSystem,
    IReactiveExecuteSystem,
    IEnsureComponents,
    IExcludeComponents
{
  Pool _pool;

  public AnimateMoveItemLoverSystem() { }  

  public TriggerOnEvent trigger { get { 
    return Matcher.AllOf(
      CoreMatcher.PieceViewController,
      CoreMatcher.ItemLover,
      CoreMatcher.GridPosition
    ).OnEntityAdded(); } }

  public IMatcher ensureComponents { get { return CoreMatcher.UpdateViewPosition; } }
  public IMatcher excludeComponents { get { return
      Matcher.AnyOf(
        CoreMatcher.Swap
      ); } }

  public void SetPool (Pool pool) {
    _pool = pool;
  }

  public void Execute (List<Entity> entities) {
    foreach (var entity in entities) {
      var currentPosition = entity.pieceViewController.viewController.gameObject.transform.position;

      var targetXY = (Vector3)entity.updateViewPosition.position;
      var moveVec = targetXY - currentPosition;
      if (moveVec != Vector3.zero) {
        string direction;
        // The larger axis wins and ties go vertical. For example, a move of (-1, 0.2) gives "Left"
        // and (1, 1) gives "Up".
        if (Math.Abs(moveVec.x) > Math.Abs(moveVec.y)) {
          direction = Math.Sign(moveVec.x) <= 0 ? "Left" : "Right";
        } else {
          direction = Math.Sign(moveVec.y) <= 0 ? "Down" : "Up";
        }
        var viewController = (ItemLoverController)entity.pieceViewController.viewController;

        System.Action moveAction;
        bool bothItemlovers;
        string layer1;
        String layer2 = "Itemlover";

        // On a tile occupied by a bandit, the move action does nothing. The jump flags below still
        // replace it when set.
        if (entity.isOccupiedByBandit) {
            // item lovers only peek, i.e. move to bandit tile and not move back
            moveAction = () => {
            };
        } else {

          moveAction = () => {        
            viewController.Move(direction);
          };
        }

        // default jumping values, see MoveItemLoverAnimation
        bothItemlovers = false;
        layer1 = "Piece";

        // The jump flags are checked in this order, and the first one set wins. Jumping onto a
        // host or between hosts uses the Itemlover layer, while jumping off a host returns to
        // Piece.
        if (entity.isItemLoverJumpOnToHost) {
          bothItemlovers = true;
          moveAction = viewController.JumpOn;
          layer1 = "Itemlover";
        } else if (entity.isItemLoverJumpFromHostToHost) {
          bothItemlovers = true;
          moveAction = viewController.Jump;
          layer1 = "Itemlover";
        } else if (entity.isItemLoverJumpOffHost) {
          bothItemlovers = true;
          moveAction = viewController.JumpOff;
          layer1 = "Piece";
        }

        // layer2 is passed before layer1.
        var animation = new MoveItemLoverAnimation(
          entity.updateViewPosition.position, viewController, moveAction, bothItemlovers, layer2, layer1
        );
        _pool.QueueAnimation(animation);
      }
    }
  }
}
