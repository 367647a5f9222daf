/*
 * When a companion gem soul gets a SoulDestination, the companion gem host at that destination is
 * found and an animation placing the soul's gem view onto it is queued. One grid of the active
 * area is built per run, skipping destroyed pieces and base cell modifiers. It is narrowed to its
 * top layer of pieces that have a view, a companion gem and a color. Each soul's global
 * destination is converted to a local cell and looked up there. Souls whose destination is off the
 * grid, empty or not a host are logged and skipped.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class AnimatePlaceCompanionGemSystem :
  ISetPool,
  IReactiveSystem,
  IReactiveExecuteSystem,
  IEnsureComponents
{
  Pool _pool;

  public AnimatePlaceCompanionGemSystem() { }

  public TriggerOnEvent trigger { get { return CoreMatcher.SoulDestination.OnEntityAdded(); } }
  public IMatcher ensureComponents { get { return 
      Matcher.AllOf(CoreMatcher.CompanionGemViewController, CoreMatcher.CompanionGemSoul); } }

  public void SetPool (Pool pool) {
    _pool = pool;
  }

  public void Execute (List<Entity> entities) {
    // The grid is built once per Execute and shared by every soul in the batch.
    var entitiesWithGridPosition = _pool.GetEntities(CoreMatcher.GridPosition);
    var activeArea = _pool.activeArea;
    var gameGrid = Grid.CreateGridForActiveArea(
      entitiesWithGridPosition,
      _pool.level.instance,
      activeArea,
      GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier
    );
    var topGrid = gameGrid.GetTopGrid(Matcher.AllOf(
      CoreMatcher.PieceViewController,
      CoreMatcher.CompanionGem,
      CoreMatcher.ColorId
    ));

    foreach(var entity in entities) {
      var destination = entity.soulDestination.destination;

      // The result is null when the destination lies outside the active-area grid.
      var localPositionNullable = topGrid.grid.GlobalToLocal(destination);
      if (!localPositionNullable.HasValue) {
        LogWarning("Can't find target for companion gem soul");
        continue;
      }
      var localPosition = localPositionNullable.Value;

      var targetEntity = topGrid[localPosition];
      if (targetEntity == null) {
        LogWarning("Can't find target for companion gem soul");
        continue;
      }

      // The cast uses "as", so a view that is not a host is rejected with a warning instead of
      // throwing.
      var viewController = targetEntity.pieceViewController.viewController as ICompanionGemHostController;
      if (viewController == null) {
        LogWarning("Target for companion gem soul is not a companion gem host");
        continue;
      }
      // The companion type and color come from the target host, not from the soul.
      var companionType = targetEntity.companionGem.companionType;
      var colorId = targetEntity.colorId.value;
      var placementAnimation = new PlaceCompanionGemAnimation(
        entity.companionGemViewController.viewController, destination,
        companionType, viewController, colorId
      );

      _pool.QueueAnimation(placementAnimation);
    }
  }

  static void LogWarning(string message) {
    NLog.Log.Warn(message);
  }
}
