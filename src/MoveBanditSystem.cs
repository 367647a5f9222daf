/*
 * Moves bandits one cell per move made, in two passes that share visited-cell sets. Hidden bandits
 * first carry the entities they occupy to a random free neighbor; visible bandits then step toward
 * the closest host, collectable hosts first, or to a random neighbor if that step is blocked.
 * Entering a host cell hides the bandit and disables the entities there; entering another cell
 * swaps places with its top swappable. Stunned bandits are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Alsanor.Services.ErrorAnalytics;

public class MoveBanditSystem : Entitas.ISetPool, Entitas.IInitializeSystem,
    Entitas.IReactiveSystem, Entitas.IReactiveExecuteSystem
{
    Entitas.Pool _pool;
    /// <summary>
    /// Bandits split by hidden state and hosts by collectability, so collectable hosts can be
    /// searched first.
    /// </summary>
    Entitas.Group _movableBandits, _movableBanditsCarryingStuff, _hosts, _preferedHosts;

    #region Trigger
    public TriggerOnEvent trigger {
        get {
            return CoreMatcher.MovesCount.OnEntityAdded();
        }
    }
    #endregion
    #region ISetPool
    public void SetPool(Entitas.Pool pool) {
        _pool = pool;
		_movableBandits = _pool.GetGroup(Matcher.AllOf(CoreMatcher.Bandit, CoreMatcher.GridPosition)
			.NoneOf(CoreMatcher.BanditHidden, CoreMatcher.Stunned));
		_movableBanditsCarryingStuff = _pool.GetGroup(Matcher.AllOf(CoreMatcher.Bandit, CoreMatcher.GridPosition, CoreMatcher.BanditHidden)
			.NoneOf(CoreMatcher.Stunned));
		_hosts = _pool.GetGroup(Matcher.AllOf(CoreMatcher.BanditHostable, CoreMatcher.GridPosition)
			.NoneOf(CoreMatcher.Collectable));
		_preferedHosts = _pool.GetGroup(Matcher.AllOf(CoreMatcher.BanditHostable, CoreMatcher.GridPosition, CoreMatcher.Collectable));
	}
	#endregion

    public void Initialize() {
		foreach (var bandit in _pool.GetEntities(Matcher
			.AllOf(CoreMatcher.GridPosition, CoreMatcher.Bandit))) {
			var otherEntiesOnHostPosition = _pool.GetEntitiesWithPosition(bandit.gridPosition.position)
				.Where(other => other.isBanditHostable);
			// A bandit starts hidden exactly when at least one hostable entity shares its cell,
			// and all such entities are marked occupied.
			bandit.isBanditHidden = otherEntiesOnHostPosition.Count() > 0;
			foreach (var otherEntiy in otherEntiesOnHostPosition) {
				otherEntiy.isOccupiedByBandit = true;
				otherEntiy.DisableSwapping(bandit);
				otherEntiy.DisableTrickling(bandit);
				otherEntiy.DisableCollectable(bandit);
				otherEntiy.isMobsMovementDisabled = true;
			}
		}
	}
	#region IReactiveExecuteSystem
	public void Execute(System.Collections.Generic.List<Entitas.Entity> entities) {
		var movesCount = entities.SingleEntity().movesCount;
		// A move count of zero does nothing, so no bandit moves before the first move.
		if (movesCount.made > 0) {
			var fromPositions = new HashSet<IntVector2>();
			var visitedPositions = new HashSet<IntVector2>();

			// Hidden bandits go first; cells they enter are in visitedPositions, so visible
			// bandits cannot take them in the second pass.
			MoveHiddenBanditsWithItsBagage(fromPositions, visitedPositions);
			MoveBanditsTowardsHostsAndHideThem(fromPositions, visitedPositions);
		}
	}
	#endregion

	void MoveHiddenBanditsWithItsBagage(HashSet<IntVector2> fromPositions, HashSet<IntVector2> visitedPositions) {

		var bandits = _movableBanditsCarryingStuff.GetEntities().InActiveArea(_pool.activeArea);
		if (bandits.Length > 0) {
			ErrorAnalytics.AddBreadcrumb("Move bandit with baggage");
		}
		foreach (var bandit in bandits) {
			var matches = _pool.GetEntities(CoreMatcher.CarryableByBandit)
				.Where(e => e.gridPosition.position == bandit.gridPosition.position);
			// A bandit sitting on a cage stays where it is.
			if (matches.Any(e => e.isCage)) { continue; }

			// The grid is rebuilt for each bandit so it reflects moves made earlier in this loop.
			var swappables = Grid.CreateGridForActiveArea(_pool.GetEntities(CoreMatcher.GridPosition), _pool.level.instance, _pool.activeArea, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier)
				.GetTopWithoutGrid(Matcher.AnyOf(CoreMatcher.Swappable, CoreMatcher.Bandit).NoneOf(CoreMatcher.BringDown), CoreMatcher.BanditHidden);
			var sourcePos = bandit.gridPosition.position;
			// A bandit already moved this turn, e.g. swapped into its cell by another bandit, is
			// skipped.
			if (visitedPositions.Contains(sourcePos)) continue;
			var possibleTargets = FindPossiblePositions(visitedPositions, sourcePos, swappables);
			if (possibleTargets.Length > 0) {
				var targetPos = possibleTargets[GameRandom.core.RandomInt(0, possibleTargets.Length)];
				// With no host grid TryMove can only swap, so a hidden bandit never re-hides here;
				// on success its occupied entities follow it.
				if (TryMove(bandit, fromPositions, visitedPositions, targetPos, swappables, null)) {
					CarryStuffToPosition(sourcePos, targetPos);
				}
			}
		}
	}

	void MoveBanditsTowardsHostsAndHideThem(HashSet<IntVector2> fromPositions, HashSet<IntVector2> visitedPositions) {

		var bandits = _movableBandits.GetEntities().InActiveArea(_pool.activeArea);
		if (bandits.Length > 0) {
			ErrorAnalytics.AddBreadcrumb("Move bandit");
		}
		foreach (var bandit in bandits) {
			var swappables = Grid.CreateGridForActiveArea(_pool.GetEntities(CoreMatcher.GridPosition), _pool.level.instance, _pool.activeArea, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier)
				.GetTopWithoutGrid(Matcher.AnyOf(CoreMatcher.Swappable, CoreMatcher.Bandit).NoneOf(CoreMatcher.BringDown), CoreMatcher.BanditHidden);
			var hosts = Grid.CreateGridForActiveArea(_pool.GetEntities(CoreMatcher.GridPosition), _pool.level.instance, _pool.activeArea, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier)
				.GetTopGrid(CoreMatcher.BanditHostable);
			var sourcePos = bandit.gridPosition.position;
			var direction = GetClosestCollectableDirection(bandit);
			var targetPos = sourcePos + direction;
			if (visitedPositions.Contains(sourcePos)) continue;
			// If the step toward the host is blocked or visited, one random free neighbor is
			// tried; with none, the bandit stays put.
			if (TryMove(bandit, fromPositions, visitedPositions, targetPos, swappables, hosts) == false) {
				var possibleTargets = FindPossiblePositions(visitedPositions, sourcePos, swappables);
				if (possibleTargets.Length > 0) {
					var alternativeTarget = possibleTargets[GameRandom.core.RandomInt(0, possibleTargets.Length)];
					TryMove(bandit, fromPositions, visitedPositions, alternativeTarget, swappables, hosts);
				}
			}
		}
	}

	/// <summary>
	/// Built from OccupiedByBandit entities only, so just those on the bandit's old cell are moved
	/// to targetPos.
	/// </summary>
	void CarryStuffToPosition(IntVector2 banditPos, IntVector2 targetPos) {
		var swappables = Grid.CreateGridForActiveArea(_pool.GetEntities(Matcher.AllOf(CoreMatcher.GridPosition, CoreMatcher.OccupiedByBandit)), _pool.level.instance, _pool.activeArea, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier);
		var localPosition = swappables.GlobalToLocalUnsafe(banditPos);
		var entities = swappables[localPosition];
		if (entities != null) {
			foreach (var entity in entities) {
				entity.ReplaceGridPosition(targetPos);
			}
		}
	}

	/// <summary>
	/// Returns true if the bandit moved. A host at the target wins when a host grid is given;
	/// otherwise the target must hold a swappable or bandit.
	/// </summary>
	bool TryMove(Entitas.Entity bandit, HashSet<IntVector2> fromPositions, HashSet<IntVector2> visitedPositions, IntVector2 targetPos,
		FlatGrid swappables, FlatGrid hosts) {
		if (hosts != null && CanMove(visitedPositions, targetPos, hosts)) {
			var targetPosition = hosts.grid.GlobalToLocalUnsafe(targetPos);
			var swappable = swappables[targetPosition];
			var host = hosts[targetPosition];
			var sourcePos = bandit.gridPosition.position;
			// The bandit is marked hidden and BanditDidOccupy, and each CarryableByBandit entity
			// on the host cell is marked occupied with swapping, trickling, collecting and mobs
			// movement disabled.
			bandit.isBanditHidden = true;
			bandit.isBanditDidOccupy = true;
			var matchingEntities = _pool.GetEntities(CoreMatcher.CarryableByBandit).Where(e => e.gridPosition.position == host.gridPosition.position);
			foreach (var otherEntiy in matchingEntities) {
				otherEntiy.isOccupiedByBandit = true;
				otherEntiy.DisableSwapping(bandit);
				otherEntiy.DisableTrickling(bandit);
				otherEntiy.DisableCollectable(bandit);
				otherEntiy.isMobsMovementDisabled = true;
			}
			Move(bandit, targetPos, fromPositions, visitedPositions);
			// Only another bandit on the host cell trades places; a non-bandit swappable stays
			// under the arriving bandit.
			TrySwapWithOtherBandit(swappable, sourcePos, fromPositions, visitedPositions);
			return true;
		}
		else if (CanMove(visitedPositions, targetPos, swappables)) {
			var targetPosition = swappables.grid.GlobalToLocalUnsafe(targetPos);
			var swappable = swappables[targetPosition];
			var sourcePos = bandit.gridPosition.position;
			Move(bandit, targetPos, fromPositions, visitedPositions);
			// A bandit at the target goes through TrySwapWithOtherBandit, anything else through
			// Move, and either ends on the bandit's old cell.
			if (TrySwapWithOtherBandit(swappable, sourcePos, fromPositions, visitedPositions) == false) {
				Move(swappable, sourcePos, fromPositions, visitedPositions);
			}
			return true;
		}
		return false;
	}

	bool TrySwapWithOtherBandit(Entitas.Entity other, IntVector2 banditPos, HashSet<IntVector2> fromPositions, HashSet<IntVector2> visitedPositions) {
		if (other != null && other.isBandit) {
			Move(other, banditPos, fromPositions, visitedPositions);
			return true;
		}
		return false;
	}

	/// <summary>
	/// A cell is enterable when it is in the active area, unvisited this turn, and holds an entity
	/// in the given grid; cells outside the area are rejected before the unsafe conversion.
	/// </summary>
	bool CanMove(HashSet<IntVector2> visitedPositions, IntVector2 pos, FlatGrid flatGrid) {
		return flatGrid.grid.IsInActiveArea(pos) && !visitedPositions.Contains(pos) &&
			flatGrid[flatGrid.grid.GlobalToLocalUnsafe(pos)] != null;
	}

	void Move(Entitas.Entity entity, IntVector2 targetPos, HashSet<IntVector2> fromPositions,
		HashSet<IntVector2> visitedPositions) {
		// The destination goes into visitedPositions so no second entity is moved into the same
		// cell this turn.
		fromPositions.Add(entity.gridPosition.position);
		visitedPositions.Add(targetPos);
		entity.ReplaceGridPosition(targetPos);
		entity.ReplaceUpdateViewPosition(0f, AnimationDurations.instance.banditMoveDuration, targetPos);
	}

	IntVector2[] FindPossiblePositions(HashSet<IntVector2> visitedPositions, IntVector2 currentPos, FlatGrid flatGrid) {
		var list = new List<IntVector2>();
		foreach (var neighborPos in currentPos.GetNeighbors()) {
			if (CanMove(visitedPositions, neighborPos, flatGrid)) {
				list.Add(neighborPos);
			}
		}
		return list.ToArray();
	}

	IntVector2 GetClosestCollectableDirection(Entitas.Entity bandit) {
		// GetClosest returns null for an empty set, letting ?? fall back to non-collectable hosts;
		// with no host at all a random neighbor offset of the origin is used.
		var closestHost = GetClosestPreferedHost(bandit) ?? GetClosestHost(bandit);
		if (closestHost == null) {
			var dirs = IntVector2.zero.GetNeighbors();
			return dirs[GameRandom.core.RandomInt(0, dirs.Length)];
		}
		var pos = bandit.gridPosition.position;
		var hostPos = closestHost[0].gridPosition.position;
		var dx = hostPos.x - pos.x;
		var dy = hostPos.y - pos.y;
		// Steps along the axis with the larger gap, vertical on ties: bandit (2,5) and host (4,1)
		// give dx 2, dy -4, so the step is (0,-1); a gap of (3,3) also steps vertically.
		return Math.Abs(dx) <= Math.Abs(dy) ? new IntVector2(0, Math.Sign(dy)) : new IntVector2(Math.Sign(dx), 0);
	}

	List<Entitas.Entity> GetClosestPreferedHost(Entitas.Entity bandit) {

		IntVector2 sourcePos = bandit.gridPosition.position;
		// Hosts on the bandit's own cell are excluded, so a gap of (0,0) never reaches the step
		// above.
		var hosts = _preferedHosts.GetEntities().InActiveArea(_pool.activeArea).Where(e => e.gridPosition.position != sourcePos).ToArray();
		return GetClosest(bandit, hosts);
	}

	List<Entitas.Entity> GetClosestHost(Entitas.Entity bandit) {
		var sourcePos = bandit.gridPosition.position;
		var hosts = _hosts.GetEntities().InActiveArea(_pool.activeArea).Where(e => e.gridPosition.position != sourcePos).ToArray();
		return GetClosest(bandit, hosts);
	}

	/// <summary>
	/// Buckets hosts by squared distance and returns all hosts at the minimum in array order:
	/// squared distances 5, 2 and 2 return the two at 2, and the caller uses the first.
	/// </summary>
	static List<Entitas.Entity> GetClosest(Entitas.Entity bandit, Entitas.Entity[] hosts) {
		var pos = bandit.gridPosition.position;
		if (hosts.Length == 0) return null;
		var distanceMap = new Dictionary<int, List<Entitas.Entity>>();
		var minDistance = int.MaxValue;
		foreach (var host in hosts) {
			var hostPos = host.gridPosition.position;
			var distance = Math.Abs((pos - hostPos).GetSquaredLength());
			if (distance < minDistance) {
				minDistance = distance;
			}
			List<Entitas.Entity> list = null;
			if (distanceMap.TryGetValue(distance, out list) == false) {
				list = new List<Entitas.Entity>();
				distanceMap.Add(distance, list);
			}
			list.Add(host);
		}
		return distanceMap[minDistance];
	}
}
