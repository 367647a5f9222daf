/*
 * When Bridge components are added, builds a grid from the newly added bridge entities and labels
 * each one Single, Top, Middle or Bottom. The label depends on whether a bridge sits directly
 * above or below it, and it is stored on the entity's view controller info.
 */
using System.Collections.Generic;
using Entitas;

public class SetupBridgeTilesSystem : ISetPool, IReactiveSystem
{
	Pool _corePool;
	Grid _bridgeTileGrid;

	public TriggerOnEvent trigger { get { return CoreMatcher.Bridge.OnEntityAdded(); } }

	public void SetPool(Pool pool)
	{
		_corePool = pool;
	}

	public void Execute(List<Entity> entities)
	{
		// Only this batch of entities goes into the grid, so bridges added in an earlier execution
		// are not seen as neighbors.
		_bridgeTileGrid = Grid.CreateGridForEntireBoard(entities.ToArray(), _corePool.level.instance, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier);

		foreach (Entity entity in entities)
		{
			BridgeTileKind bridgeKind = BridgeTileKind.Single;

			IntVector2 gridPosition = entity.gridPosition.position;

			if (HasBridgeAtPosition(gridPosition + IntVector2.up))
			{
				bridgeKind = BridgeTileKind.Bottom;
			}

			if (HasBridgeAtPosition(gridPosition + IntVector2.down))
			{
				// A neighbor only at +up gives Bottom, only at +down gives Top, and both give
				// Middle; with neither, the tile stays Single.
				bridgeKind = (bridgeKind == BridgeTileKind.Bottom) ? BridgeTileKind.Middle : BridgeTileKind.Top;
			}

			// Bridge entities are expected to carry a BridgeTileControllerInfo as their view info,
			// which is updated in place.
			BridgeTileControllerInfo info = entity.pieceViewControllerInfo.info as BridgeTileControllerInfo;
			info.bridgeKind = bridgeKind;
		}
	}

	public bool HasBridgeAtPosition(IntVector2 position)
	{
		LocalPosition? localPosition = _bridgeTileGrid.GlobalToLocal(position);
		// A position outside the grid gets null from GlobalToLocal and counts as having no bridge.
		return localPosition != null && _bridgeTileGrid[(LocalPosition)localPosition] != null;
	}
}
