/*
 * Reacts when an active-area anchor is destroyed or gets a grid position, and recomputes the
 * window from the highest live anchor, clamped to the room's floor and ceiling. With no anchors
 * left the offset works out to 0. The pool's area is replaced only when the new offset is lower,
 * so the window moves downward.
 */
using System;
using System.Collections.Generic;
using Entitas;

public class ActiveAreaMoveSystem : ISetPool, IMultiReactiveSystem, IReactiveExecuteSystem
{
	public const int EMPTY_ZONE_HEIGHT = 3;

	Pool _pool;

	public TriggerOnEvent[] triggers => new[] {
		Matcher.AllOf (CoreMatcher.ActiveAreaAnchor, CoreMatcher.Destroy).OnEntityAdded (),
		Matcher.AllOf (CoreMatcher.ActiveAreaAnchor, CoreMatcher.GridPosition).OnEntityAdded ()
	};

	public void SetPool (Pool pool)
	{
		_pool = pool;
	}

	public void Execute (List<Entity> entities)
	{
		var roomsComponent = _pool.rooms;
		var anchorEntities = _pool.GetEntities (Matcher.AllOf (CoreMatcher.ActiveAreaAnchor)
												.NoneOf (CoreMatcher.Destroy));
		int yOffset = 0;
		int width = _pool.activeArea.width;
		int height = _pool.activeArea.height;

		if (anchorEntities.Length > 0) {
			// get highest active position
			int highestAnchor = GetHighestYPosition (anchorEntities);

			int roomFloor = roomsComponent.GetRoomFloor ();
			int roomCeiling = roomsComponent.GetRoomCeiling (_pool.level.instance);
			int roomHeight = roomCeiling - roomFloor;
			// Example: highest anchor 20, floor 0, ceiling 30 gives height 9 and offset 20 + 3 - 8
			// = 15, so rows 15 to 23 leave three free rows above the anchor.
			height = Math.Min (roomHeight, 9);

			// scroll to bottom
			yOffset = highestAnchor + EMPTY_ZONE_HEIGHT - (height - 1);
			// are we above the floor?
			yOffset = Math.Max (roomFloor, yOffset);
			// are we above the ceiling?
			yOffset = Math.Min (roomCeiling, yOffset + height) - height;
			// are we below the surface?
			yOffset = Math.Max (yOffset, 0);
		}

		// only move downwards (when everything is at 0, the view will scroll up)
		if (yOffset < _pool.activeArea.yOffset) {
			// Replacing the component re-triggers systems that react to the active area being
			// added, such as teleportation; an equal or higher offset leaves the area unchanged.
			_pool.ReplaceActiveArea (yOffset, width, height);
		}
	}

	static int GetHighestYPosition (Entity[] entities)
	{
		// Starts from 0, so anchors without a grid position or below row 0 never raise the result.
		int highestAnchor = 0;
		foreach (var entity in entities) {
			if (entity.hasGridPosition && entity.gridPosition.position.y > highestAnchor) {
				highestAnchor = entity.gridPosition.position.y;
			}
		}
		return highestAnchor;
	}
}
