/*
 * Runs each time the active area is added or replaced, and moves teleportable entities that lie
 * above the new window onto gems inside it. It builds a grid of the area to find oil-covered
 * cells, collects plain gems in the window that are not covered, and groups them by color. Each
 * teleportable above the window takes a random same-colored target if one remains, and otherwise
 * any remaining target. The target is flagged for destruction, and the teleportable takes its cell
 * and is marked teleported.
 */
using Entitas;
using System.Collections.Generic;
using Alsanor.Services;

public class TeleportSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem
{
	Group _teleportables;
	Group _replaceable;
	Pool _corePool;
	
	public TriggerOnEvent trigger { get { return CoreMatcher.ActiveArea.OnEntityAdded (); } }
	
	public void SetPool (Pool pool)
	{
		_corePool = pool;
		_teleportables = pool.GetGroup (Matcher.AllOf (CoreMatcher.Teleportable, CoreMatcher.GridPosition).NoneOf (CoreMatcher.Destroy));
		// Targets are plain gems only: super gems, companion gems, BlockSpawnSupergems entities
		// and anything already being destroyed are excluded.
		_replaceable = pool.GetGroup (Matcher.AllOf (CoreMatcher.GridPosition, CoreMatcher.Gem).NoneOf (CoreMatcher.SuperGem, CoreMatcher.CompanionGem, CoreMatcher.BlockSpawnSupergems, CoreMatcher.Destroy));
	}

	// active area always changes (otherwise no listener would be triggered), so just execute teleportations after
	// active area changed
	public void Execute (List<Entity> entities)
	{
		// build grid
		Grid grid = Grid.CreateGridForActiveArea (_corePool.GetEntities (CoreMatcher.GridPosition), _corePool.level.instance, _corePool.activeArea, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier);
		// The single collected entity carries the newly set active area.
		ActiveAreaComponent activeArea = entities.SingleEntity ().activeArea;

		Entity[] teleportables = _teleportables.GetEntities ();
		var inactiveTeleportables = new List<Entity> ();
		foreach (Entity teleportable in teleportables) {
			// is in the area outside this view? (above)
			if (teleportable.gridPosition.position.y >= activeArea.yOffset + activeArea.height) {
				inactiveTeleportables.Add (teleportable);
			}
		}

		var replaceable = _replaceable.GetEntities ().InActiveArea (activeArea);
		var withoutOilReplaceable = new List<Entity> ();
		foreach (var r in replaceable) {
			if (!HasOilCoverAtPosition (grid, r.gridPosition.position)) {
				withoutOilReplaceable.Add (r);
			}
		}

		// can only replace if there is space
		Dictionary<int, List<Entity>> replaceableGems = new Dictionary<int, List<Entity>> ();
		// Gems without a color stay out of the color buckets but remain in the fallback list.
		foreach (Entity entity in withoutOilReplaceable) {
			if (entity.hasColorId) {
				int key = entity.colorId.value;
				if (!replaceableGems.ContainsKey (key)) {
					replaceableGems.Add (key, new List<Entity> ());
				}
				replaceableGems [key].Add (entity);
			}
		}

		// use this when we have no remaining pieces of the same color
		if (inactiveTeleportables.Count > 0) {
			Alsanor.Services.ErrorAnalytics.ErrorAnalytics.AddBreadcrumb ("Teleporting");
		}
		foreach (Entity entity in inactiveTeleportables) {
			// if we have no pieces left to replace then dont teleport
			if (replaceableGems.Count == 0) {
				break;
			}
			int colorId = entity.hasColorId ? entity.colorId.value : -1;
			List<Entity> listToCheck;
			// A teleportable without a color, or whose color has no targets left, falls back to
			// all remaining uncovered gems.
			if (entity.hasColorId && replaceableGems.ContainsKey (colorId) && replaceableGems [colorId].Count > 0) {
				listToCheck = replaceableGems [colorId];
			} else {
				listToCheck = withoutOilReplaceable;
			}
			if (listToCheck.Count <= 0) {
				continue;
			}
			int index = GameRandom.core.RandomInt (0, listToCheck.Count);
			Entity chosen = listToCheck [index];
			// Removing the chosen gem from the fallback list and from every bucket keeps it from
			// being picked twice.
			withoutOilReplaceable.Remove (chosen);
			foreach (var list in replaceableGems.Values) {
				list.Remove (chosen);
			}
			IntVector2 chosenGridPosition = chosen.gridPosition.position;

			// A gem with a view gets a non-animated destroy animation in the active-area-move
			// phase before it is flagged.
			if (chosen.hasPieceViewController)
				chosen.ReplaceDestroyAnimation (new NonAnimatedDestroyAnimation (chosen.pieceViewController.viewController, AnimationPhase.MoveActiveArea));

			chosen.flagDestroy = true;
			entity.ReplaceGridPosition (chosenGridPosition);
			entity.isTeleported = true;
		}
	}

	bool HasOilCoverAtPosition(Grid oilCoverGrid, IntVector2 position)
	{
		// Positions outside the grid, or cells with no content, count as not covered.
		LocalPosition? localOilCover = oilCoverGrid.GlobalToLocal (position);
		if (!localOilCover.HasValue) {
			return false;
		}

		var cellList = oilCoverGrid[localOilCover.Value];
		if (cellList == null) {
			return false;
		}

		foreach (var cell in cellList)
		{
			if (cell.isOilCover)
			{
				return true;
			}
		}
		return false;
	}
}
