/*
 * Whenever an active area is added, marks every grid-positioned entity at or above the row just
 * past that area for destruction. Entities with a view get a top-clipped destroy animation that
 * wraps their view controller.
 */
using System.Collections.Generic;
using Entitas;

public class GameBoardTopClippingSystem : ISetPool, IReactiveSystem
	, IReactiveExecuteSystem
{
    public TriggerOnEvent trigger { get { return CoreMatcher.ActiveArea.OnEntityAdded(); } }

	Pool _pool;
    
    public GameBoardTopClippingSystem()
    {}

	public void SetPool (Pool pool)
	{
		_pool = pool;
	}

	public void Execute(List<Entity> entities)
	{
		var gridPositionEntities = _pool.GetEntities(Matcher.AllOf(CoreMatcher.GridPosition));
		int firstVisibleIndex = _pool.activeArea.yOffset + _pool.activeArea.height;
        foreach (var gridPositionEntity in gridPositionEntities)
        {
	        int positionToClipFrom = firstVisibleIndex;

	        if(gridPositionEntity.hasPieceViewController && gridPositionEntity.pieceViewController.viewController is BridgeTileController)
	        {
		       // Bridge tiles are clipped one row higher: with yOffset 3 and height 9, other
		       // entities go from y 12 and bridges from y 13.
		       positionToClipFrom++;
	        }
	        
            if (gridPositionEntity.gridPosition.position.y >= positionToClipFrom)
            {
                if (gridPositionEntity.hasPieceViewController)
                {
                    // Entities without a view are flagged without any change to their animation.
                    gridPositionEntity.ReplaceDestroyAnimation(new TopClippedDestroyAnimation(gridPositionEntity.pieceViewController.viewController));
                }
                gridPositionEntity.flagDestroy = true;
            }
        }
	}
}
