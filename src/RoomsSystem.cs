/*
 * Advances the active room when anchors get destroyed.
 */
using Entitas;
using System.Collections.Generic;


public class RoomsSystem : IReactiveSystem, ISetPool {

	Pool _pool;
	public TriggerOnEvent trigger { get { return Matcher.AllOf (CoreMatcher.GridPosition, CoreMatcher.ActiveAreaAnchor, CoreMatcher.Destroy).OnEntityAdded (); } }

	public void SetPool (Pool pool) {
		_pool = pool;
	}

	/// <summary>
	/// After any anchor is marked Destroy, surviving anchors are counted from the current room's
	/// floor upward. The index advances while that count is zero. For example, with dividers [7,3]
	/// and survivors only at y 4, it moves from 0 to 1. With no survivors at all, it reaches
	/// dividers.Length.
	/// </summary>
	public void Execute (List<Entity> entities) {
		RoomsComponent currentRooms = _pool.rooms;
		int currentDivider = currentRooms.currentDividerIndex;
		var anchors = _pool.GetEntities(Matcher.AllOf(CoreMatcher.ActiveAreaAnchor, CoreMatcher.GridPosition).NoneOf (CoreMatcher.Destroy));

		while (currentDivider < currentRooms.dividers.Length && NumItemsAboveDivider(anchors, currentRooms.GetRoomFloor(currentDivider)) == 0) {
			currentDivider++;
		}

		_pool.ReplaceRooms (currentDivider, currentRooms.dividers);
	}

	/// <summary>
	/// The comparison is inclusive, so an anchor sitting on the floor row still counts.
	/// </summary>
	static int NumItemsAboveDivider (Entity[] itemEntities, int currentDivider) {
		int count = 0;

		foreach (var item in itemEntities) {
			if (item.gridPosition.position.y >= currentDivider) {
				count++;
			}
		}
		return count;
	}
}
