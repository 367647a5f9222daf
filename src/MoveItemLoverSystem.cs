/*

First find the itemlovers and go to the closest collectable item (not the Gem).
The move depends on if the itemlover is on a fence or not and wether the item has a fence
The item-lover randomly walks on the grid if no collectables exist.

*/

using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using FabulousMatch.Sound;
using FabulousMatch.UI.Panels;
using FabulousMatch.Util;
using Alsanor.Services.ErrorAnalytics;

/// <summary>
/// Moves each item lover one step per player move, toward the nearest collectable or at random. It
/// hops between hosts, swaps with other item lovers or pieces, and eats the piece it steps onto
/// when leaving a host.
/// </summary>
public class MoveItemLoverSystem : ISetPool, IInitializeSystem, IReactiveSystem
{

	Pool _pool;
	/// <summary>
	/// Item lovers that can move: those on the grid and without the movement-disabled flag.
	/// </summary>
	Group _itemLovers;
	/// <summary>
	/// Collectables on the grid that are not item lovers themselves; GetClosestCollectable searches
	/// these.
	/// </summary>
	Group _collectables;

    public TriggerOnEvent trigger { get { return CoreMatcher.MovesCount.OnEntityAdded(); } }
    
	public void SetPool(Pool pool)
	{
		_pool = pool;
		_itemLovers = _pool.GetGroup(Matcher.AllOf(CoreMatcher.ItemLover, CoreMatcher.GridPosition).NoneOf(CoreMatcher.MobsMovementDisabled));
		_collectables = _pool.GetGroup(Matcher.AllOf(CoreMatcher.Collectable, CoreMatcher.GridPosition).NoneOf(CoreMatcher.ItemLover));
	}
	
	/// <summary>
	/// At setup, an item lover already standing on a host marks that host Occupied and flags itself
	/// as jumping onto it; this also includes lovers whose movement is disabled.
	/// </summary>
	public void Initialize() 
	{
		var itemLovers = _pool.GetEntities(Matcher.AllOf(CoreMatcher.ItemLover, CoreMatcher.GridPosition));
		foreach (var itemLover in itemLovers) {
			var itemLoverHost = _pool.GetItemLoverHost(itemLover.gridPosition.position);
			if (itemLoverHost != null)
			{
				itemLoverHost.AddHostState(HostState.Occupied);
				itemLover.isItemLoverJumpOnToHost = true;
			}
		}
	}

	public void Execute(List<Entity> entities)
	{
		var activeArea = _pool.activeArea;
		var movesArea = entities.SingleEntity().movesCount;

		// A move count with zero moves made leaves every item lover in place.
		if(movesArea.made>0)
		{
			// movesses made.

			var movedFrom = new HashSet<IntVector2>(); //list of positions that are not allowed to be entered, which has been allready passed on this execute sequence.
			var visited = new HashSet<IntVector2>(); // list of all the visited positions in this execute sequence. An item-lover can ever only enter a position once a move.

			// Lovers are handled one after another, so an earlier lover's move can block or
			// displace a later one within the same turn.
			var itemLoversInActive = _itemLovers.GetEntities().InActiveArea(activeArea);

			if(itemLoversInActive.Length >0)
			{
				ErrorAnalytics.AddBreadcrumb("Move item lover");
			}
			
			foreach (var itemLover in itemLoversInActive) 
			{
				// Generate FlatGrids
				var swappables = Grid.CreateGridForActiveArea(_pool.GetEntities(CoreMatcher.GridPosition), _pool.level.instance, _pool.activeArea, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier)
					.GetTopGrid(Matcher.AnyOf(CoreMatcher.Swappable, CoreMatcher.ItemLover).NoneOf(CoreMatcher.BringDown, CoreMatcher.OccupiedByBandit));
				// The grids are rebuilt for every lover so they reflect moves made earlier this
				// turn. The host grid leaves item lovers out, and both grids cover the same active
				// area, so TryMove can use a local position from one to index the other.
				var hosts    = Grid.CreateGridForActiveArea(_pool.GetEntities(Matcher.AllOf(CoreMatcher.GridPosition).NoneOf(CoreMatcher.ItemLover)), _pool.level.instance, _pool.activeArea, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier)
					.GetTopWithoutGrid(CoreMatcher.ItemLoverHost, CoreMatcher.OccupiedByBandit);

				IntVector2 currentPos = itemLover.gridPosition.position;
				IntVector2 preferredDirection = GetClosestCollectableDirection(itemLover);
				IntVector2 targetPos = currentPos + preferredDirection;
				// A lover whose cell was already entered this turn, for example because another
				// lover swapped it there, does not move again, not even at random.
				bool visitedBefore = visited.Contains(currentPos);
								
				// The preferred step is tried first. Only if it fails is a random enterable
				// neighbour tried, and that attempt may also fail without any effect.
				if (!visitedBefore && !TryMove(itemLover, movedFrom, visited, targetPos, swappables, hosts))
				{
					// try any other free direction
					var positions = FindPossiblePositions(visited, currentPos, swappables);
					if (positions.Length > 0) {
						IntVector2 pos = positions[GameRandom.core.RandomInt(0, positions.Length)];
						bool moved = TryMove(itemLover, movedFrom, visited, pos, swappables, hosts);
					}
				}
			}	
		}	
	}
	
	/// <summary>
	/// Steps the lover into targetPos and returns whether it moved. A host cell is preferred over a
	/// swappable one; either must be in the active area and not yet entered this turn. When neither
	/// grid accepts the cell, it returns false and changes nothing.
	/// </summary>
	bool TryMove(Entity itemLover, HashSet<IntVector2> fromPositions, HashSet<IntVector2> visitedPositions,
		IntVector2 targetPos, FlatGrid swappables, FlatGrid hosts) 
	{	
		// if host is free, move to host.
		if (CanMove(visitedPositions, targetPos, hosts)) 
		{
			var targetLocalPosition = hosts.grid.GlobalToLocalUnsafe(targetPos);

			// An item lover already at the target, if there is one, is swapped back into this
			// lover's old cell.
			var otherItemLover = swappables[targetLocalPosition];
			var currentItemLoverPos = itemLover.gridPosition.position;
			
			var currentLocalPosition = hosts.grid.GlobalToLocalUnsafe(currentItemLoverPos);

			var currentHost = hosts[currentLocalPosition];
			var nextHost    = hosts[targetLocalPosition];

			MoveOnToHost(itemLover, targetPos, currentHost, nextHost, fromPositions, visitedPositions);
			// The swap runs after MoveOnToHost, so its SwappedStillOccupied host states override
			// the ones MoveOnToHost just set.
			TrySwapWithOtherItemLover(itemLover, otherItemLover, currentItemLoverPos, currentHost, nextHost, fromPositions, visitedPositions);

			return true;
		}

		//If we are targeting a swappable, either something non-itemlover (aka an item) or another itemlover
		if (CanMove(visitedPositions, targetPos, swappables)) 
		{
			// Both checks share the area and visited tests, so reaching this branch means only the
			// host cell was empty, and nextHost is null here.
			var targetLocalPosition = swappables.grid.GlobalToLocalUnsafe(targetPos);
			var swappable = swappables[targetLocalPosition];

			var currentItemLoverPos = itemLover.gridPosition.position;

			var currentLocalPosition = hosts.grid.GlobalToLocalUnsafe(currentItemLoverPos);

			var currentHost = hosts[currentLocalPosition];
			var nextHost    = hosts[targetLocalPosition];

			// The old position was read above because Move overwrites it.
			Move(itemLover, targetPos, fromPositions, visitedPositions);
			
			var swapped = TrySwapWithOtherItemLover(itemLover, swappable, currentItemLoverPos, currentHost, nextHost, fromPositions, visitedPositions);

			if (!swapped)
			{
				// A piece that is not an item lover is either eaten or swapped. If the lover
				// leaves a host, the piece is destroyed as item-lover damage and the host state is
				// cleared; otherwise the piece moves into the lover's old cell.
				if (currentHost != null) 
				{
					// Flag to delete the item since this item-lover is leaving its host
					itemLover.isItemLoverJumpOffHost = true;
					itemLover.isItemLoverJumpFromHostToHost = false;
					itemLover.isItemLoverJumpOnToHost = false;
					swappable.flagDestroy = true;
					swappable.DamagedBy(new Damager
					{
						type = DamagerType.ItemLover,
						uid = DamagerUidGenerator.Next
					});
					var host = currentHost;
					host.RemoveHostState();
				} 
				else
				{
					Move(swappable, currentItemLoverPos, fromPositions, visitedPositions);
				}	
			}			

			return true;
		}

		return false;
	}

	/// <summary>
	/// Puts the lover onto the host at targetPos with exactly one jump flag set: host-to-host if it
	/// stood on a host, onto-host otherwise. nextHost is non-null because TryMove calls this only
	/// after the host grid accepted the target.
	/// </summary>
	private void MoveOnToHost(Entity itemLover, IntVector2 targetPos, Entity currentHost, Entity nextHost, HashSet<IntVector2> fromPositions, HashSet<IntVector2> visitedPositions)
	{
		if (currentHost != null)
		{
			itemLover.isItemLoverJumpFromHostToHost = true;
			itemLover.isItemLoverJumpOnToHost = false;
			itemLover.isItemLoverJumpOffHost = false;

			currentHost.RemoveHostState();
		}
		else
		{
			itemLover.isItemLoverJumpOnToHost = true;
			itemLover.isItemLoverJumpFromHostToHost = false;
			itemLover.isItemLoverJumpOffHost = false;
		}

		// If an entity already left targetPos this turn, the host becomes SwappedStillOccupied
		// rather than Occupied.
		if (fromPositions.Contains(targetPos))
		{
			nextHost.ReplaceHostState(HostState.SwappedStillOccupied);
		}
		else
		{
			nextHost.ReplaceHostState(HostState.Occupied); 
		}

		// Make host can't be occupied by bandit.
		if (nextHost.hasSuperGemEater) {
			// A host with a super gem eater, and the lover standing on it, stop being
			// bandit-hostable.
			nextHost.isBanditHostable = false;
			itemLover.isBanditHostable = false;
		}
			
		// Make sure eventual occupied bandit is freed
		itemLover.isOccupiedByBandit = nextHost.isOccupiedByBandit;

		// move itemlover to target position
		Move(itemLover, targetPos, fromPositions, visitedPositions);
	}

	/// <summary>
	/// Swaps only when other is an item lover, moving it into itemLoverPos and returning true;
	/// otherwise it changes nothing and returns false. The jump flags follow the hosts: hosts at
	/// both cells make both lovers jump host-to-host, a host only at the start sends this lover off
	/// and the other on, a host only at the target does the reverse, and no hosts leaves the flags
	/// as they are.
	/// </summary>
	private bool TrySwapWithOtherItemLover(Entity itemLover, Entity other, IntVector2 itemLoverPos, Entity currentHost, Entity nextHost, HashSet<IntVector2> fromPositions, HashSet<IntVector2> visitedPositions)
	{
		if (other != null && other.isItemLover) {

			if (currentHost != null)
			{
				if (nextHost != null)
				{
					itemLover.isItemLoverJumpFromHostToHost = true;
					itemLover.isItemLoverJumpOnToHost = false;
					itemLover.isItemLoverJumpOffHost = false;

					other.isItemLoverJumpFromHostToHost = true;
					other.isItemLoverJumpOnToHost = false;
					other.isItemLoverJumpOffHost = false;

					currentHost.ReplaceHostState(HostState.SwappedStillOccupied);
					nextHost.ReplaceHostState(HostState.SwappedStillOccupied);
				}
				else  
				{
					itemLover.isItemLoverJumpOffHost = true;
					itemLover.isItemLoverJumpOnToHost = false;
					itemLover.isItemLoverJumpFromHostToHost = false;

					other.isItemLoverJumpOnToHost = true;
					other.isItemLoverJumpFromHostToHost = false;
					other.isItemLoverJumpOffHost = false;

					currentHost.ReplaceHostState(HostState.SwappedStillOccupied);
				}

			}
			else if (nextHost != null)
			{
				itemLover.isItemLoverJumpOnToHost = true;
				itemLover.isItemLoverJumpFromHostToHost = false;
				itemLover.isItemLoverJumpOffHost = false;

				other.isItemLoverJumpOffHost = true;
				other.isItemLoverJumpOnToHost = false;
				other.isItemLoverJumpFromHostToHost = false;

				nextHost.ReplaceHostState(HostState.SwappedStillOccupied);
			}
			Move(other, itemLoverPos, fromPositions, visitedPositions);

			return true;
		}

		return false;
	}
	
	/// <summary>
	/// A cell can be entered when it is inside the grid's active area, has not been entered this
	/// turn and holds an entity in the given grid.
	/// </summary>
	bool CanMove (HashSet<IntVector2> visitedPositions, IntVector2 pos, FlatGrid flatGrid)
	{
		return flatGrid.grid.IsInActiveArea(pos) && !visitedPositions.Contains (pos) &&
			flatGrid [flatGrid.grid.GlobalToLocalUnsafe(pos)] != null;
	}
	
	/// <summary>
	/// Records the entity's old cell in fromPositions before overwriting it and marks the target as
	/// visited. It then queues an undelayed view move lasting the item-lover move duration.
	/// </summary>
	void Move (Entity entity, IntVector2 targetPos, HashSet<IntVector2> fromPositions, HashSet<IntVector2> visitedPositions)
	{
		fromPositions.Add (entity.gridPosition.position);
		visitedPositions.Add (targetPos);
		entity.ReplaceGridPosition(targetPos);
		entity.ReplaceUpdateViewPosition(0f, AnimationDurations.instance.itemLoverMoveDuration, targetPos);
	}
	
	/// <summary>
	/// Neighbours are checked against the swappable grid only; TryMove still prefers a host in the
	/// chosen cell.
	/// </summary>
	IntVector2[] FindPossiblePositions (HashSet<IntVector2> visitedPositions, IntVector2 currentPos, FlatGrid flatGrid)
	{
		List<IntVector2> neighborPositions = new List<IntVector2> ();
		foreach (var neighbor in currentPos.GetNeighbors()) {
			if (CanMove (visitedPositions, neighbor, flatGrid)) {
				neighborPositions.Add (neighbor);
			}
		}

		return neighborPositions.ToArray ();
	}
	
	/// <summary>
	/// Returns a unit step toward the nearest collectable along the axis with the larger gap, with
	/// ties going vertical. For a lover at (2,2), a collectable at (5,3) gives dx 3 and dy 1, so
	/// (1,0); a collectable at (4,4) ties and gives (0,1). With no collectables, it picks a random
	/// neighbour of (0,0) as the step.
	/// </summary>
	IntVector2 GetClosestCollectableDirection(Entity itemLover)
	{
		List<Entity> closestCollectables = GetClosestCollectable(itemLover);
		if (closestCollectables == null) 
		{
			IntVector2[] neighbors = IntVector2.zero.GetNeighbors();
			return neighbors[GameRandom.core.RandomInt(0, neighbors.Length)];
		}

		IntVector2 itemLoverPos = itemLover.gridPosition.position;
		// Of several equally close collectables, only the first is used.
		IntVector2 collectablePos = closestCollectables[0].gridPosition.position;

		int dirX = collectablePos.x-itemLoverPos.x;
		int dirY = collectablePos.y-itemLoverPos.y;		
		return System.Math.Abs(dirX) <= System.Math.Abs(dirY) ? new IntVector2(0,System.Math.Sign(dirY)) : new IntVector2(System.Math.Sign(dirX),0);
	}

	/// <summary>
	/// Groups the active-area collectables by squared distance, skipping any on the lover's own
	/// cell, and returns the closest group, or null when there are none. For example, an offset of
	/// (1,2) gives a distance of 5.
	/// </summary>
	private List<Entity> GetClosestCollectable (Entity itemlover)
	{
		var sourcePos = itemlover.gridPosition.position;
		
		var candidates = _collectables.GetEntities().InActiveArea(_pool.activeArea)
			.Where(e => e.gridPosition.position != sourcePos )
			.ToArray();
		
		if(candidates.Length == 0 )
		{
			return null;
		}

		var distanceToEntity = new Dictionary<int, List<Entity>>();
		int minDistance = Int32.MaxValue;
		
		foreach (Entity candidate in candidates)
		{
			var candidatePosition = candidate.gridPosition.position;
			var distanceToCandidate = Math.Abs((sourcePos - candidatePosition).GetSquaredLength());
			if (distanceToCandidate < minDistance)
			{
				minDistance = distanceToCandidate;
			}
			
			List<Entity> entities = null;
			if (!distanceToEntity.TryGetValue(distanceToCandidate, out entities))
			{
				entities = new List<Entity>();
				distanceToEntity.Add(distanceToCandidate, entities);
			}
			
			entities.Add(candidate);
		}		
		
		return distanceToEntity[minDistance];
	}
}
