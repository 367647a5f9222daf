/*
 * After each made move, steps every movable super gem eater in the active area one cell toward its
 * nearest eatable super gem, by swapping it with the piece in that cell. Eaters already in eating
 * range, holding two or more gems or having a HostState stay put. The step follows the larger axis
 * toward the target and falls back to a random acceptable neighbour. visitedPositions is shared by
 * all eaters in one Execute, so no two eaters move into the same cell.
 */
using System.Collections.Generic;
using System.Linq;

using Entitas;

using Alsanor.Unity;

public class MoveSuperGemEaterSystem : ISetPool, IReactiveSystem
{
	private Pool _pool;

	private Group _superGemEaters;
	private Group _eatables;

	public MoveSuperGemEaterSystem()
	{
	}

	public TriggerOnEvent trigger
	{
		get { return CoreMatcher.MovesCount.OnEntityAdded(); }
	}

	public void SetPool( Pool pool )
	{
		_pool = pool;
		// Caged eaters and eaters with mob movement disabled are excluded. Unlike the eat system,
		// eatables already carrying Destroy still attract eaters.
		_superGemEaters = pool.GetGroup( Matcher.AllOf( CoreMatcher.SuperGemEater )
		                                 .NoneOf( CoreMatcher.MobsMovementDisabled, CoreMatcher.Caged ) );
		_eatables = pool.GetGroup( Matcher.AllOf( CoreMatcher.SuperGemEaterEatable )
		                               .NoneOf( CoreMatcher.SuperGemEaterEatableDisabled ) );
	}

	public void Execute( List<Entity> entities )
	{
		var area = _pool.activeArea;
		MovesCountComponent movesCount = entities.SingleEntity().movesCount;

		if ( movesCount.made <= 0 )
			return;

		var inActiveArea = _eatables.GetEntities().InActiveArea( area ); ;
		if ( inActiveArea.Length <= 0 )
			return;

		var superGemEaters = _superGemEaters.GetEntities().InActiveArea( area );
		if ( superGemEaters.Length <= 0 )
			return;

		var visitedPositions = new HashSet<IntVector2>();
		var fromPositions = new HashSet<IntVector2>();
		foreach ( var superGemEater in superGemEaters ) {
			IntVector2 superGemEaterPos = superGemEater.gridPosition.position;
			var closestSuperGemsList = SuperGemEaterUtils.GetClosestSuperGems( superGemEaterPos, inActiveArea );
			// Index 0 exists because inActiveArea is non-empty here, so GetClosestSuperGems
			// returns at least one entity.
			IntVector2 closestSuperGemPos = closestSuperGemsList[0].gridPosition.position;

			var inRange = SuperGemEaterUtils.IsInEatingRange( superGemEaterPos, closestSuperGemPos, superGemEater.superGemEater.range );
			if ( inRange )
				continue;

			if ( superGemEater.superGemsCollected.superGemTypes.Count >= 2 || superGemEater.hasHostState )
				continue;

			// The grid is rebuilt for each eater from current grid positions. Its top layer keeps
			// swappable pieces and eaters that are not disabled for swapping.
			FlatGrid flatGrid = Grid.CreateGridForActiveArea( _pool.GetEntities( CoreMatcher.GridPosition ),
			                                                  _pool.level.instance, area,
			                                                  GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier )
				.GetTopGrid( Matcher.AnyOf( CoreMatcher.Swappable, CoreMatcher.SuperGemEater )
				             .NoneOf( CoreMatcher.SwappableDisabled ) );

			var validMove = GetValidMoveDirection( superGemEaterPos, closestSuperGemPos, visitedPositions, flatGrid );
			// IntVector2.zero means neither the direct step nor any neighbour was acceptable, so
			// this eater does not move.
			if ( validMove != IntVector2.zero ) {
				Alsanor.Services.ErrorAnalytics.ErrorAnalytics.AddBreadcrumb( "Move superGem eater" );
				IntVector2 nextPosition = superGemEaterPos + validMove;
				LocalPosition nextLocal = flatGrid.grid.GlobalToLocalUnsafe( nextPosition );
				Entity next = flatGrid.grid[nextLocal][0];

				Swap( superGemEater, next, fromPositions, visitedPositions );
			}
		}

	}

	private IntVector2 GetValidMoveDirection( IntVector2 from, IntVector2 to, HashSet<IntVector2> visitedPositions, FlatGrid swappables )
	{
		// The direct step follows the larger axis. For example, eater (2,2) and target (5,3) give
		// diffs 3 and 1, so the step is (1,0).
		IntVector2 direction = SuperGemEaterUtils.CalculateDirection( from, to );
		if ( CanMove( visitedPositions, from + direction, swappables ) ) {
			return direction;
		}

		IntVector2[] possiblePositions = from
			.GetNeighbors()
			.Where( pos => CanMove( visitedPositions, pos, swappables ) )
			.ToArray();

		if ( possiblePositions.Length == 0 )
			return IntVector2.zero;

		IntVector2 randomPositions = GameRandom.core.RandomElement( possiblePositions );
		return SuperGemEaterUtils.CalculateDirection( from, randomPositions );
	}

	private bool CanMove( HashSet<IntVector2> visitedPositions, IntVector2 to, FlatGrid swappables )
	{
		var local = swappables.grid.GlobalToLocal( to );
		if ( local != null ) {
			// Here free means the top grid holds a swap partner in that cell. A cell outside the
			// grid (null local) or outside the active area is rejected.
			bool free = swappables[local.Value] != null;
			bool posVisited = visitedPositions.Contains( to );
			bool inActiveArea = swappables.grid.IsInActiveArea( to );

			if ( inActiveArea ) {
				if ( free && !posVisited  )
					return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Both target cells end up in visitedPositions, the eater's new cell and the cell it left, so
	/// later eaters in this Execute avoid both.
	/// </summary>
	private void Swap( Entity first, Entity second, HashSet<IntVector2> fromPositions, HashSet<IntVector2> visitedPositions )
	{
		IntVector2 posFirst = first.gridPosition.position;
		IntVector2 posSecond = second.gridPosition.position;

		Move( first, posSecond, fromPositions, visitedPositions );
		Move( second, posFirst, fromPositions, visitedPositions );
	}

	private void Move( Entity entity, IntVector2 targetPos, HashSet<IntVector2> fromPositions, HashSet<IntVector2> visitedPositions )
	{
		fromPositions.Add( entity.gridPosition.position );
		visitedPositions.Add( targetPos );
		entity.ReplaceGridPosition( targetPos );
		// The view position is set alongside the grid position so the piece animates to its new
		// cell. PhaseCleanupSystem later removes UpdateViewPosition.
		entity.ReplaceUpdateViewPosition( AnimationDurations.instance.superGemEaterMoveAnticipation,
		                                  AnimationDurations.instance.superGemEaterMoveDuration,
		                                  targetPos );
	}

	/// <summary>
	/// Collects the same neighbours that CanMove accepts, in a pooled list that is pushed back only
	/// after being copied to the returned array.
	/// </summary>
	private IntVector2[] FindPossiblePositions( HashSet<IntVector2> visitedPositions, IntVector2 currentPos, FlatGrid flatGrid )
	{
		List<IntVector2> posList = SagaPool.intVector2Lists.Get();
		foreach ( IntVector2 position in currentPos.GetNeighbors() ) {
			if ( CanMove( visitedPositions, position, flatGrid ) )
				posList.Add( position );
		}

		IntVector2[] possiblePositions = posList.ToArray();
		SagaPool.intVector2Lists.Push( posList );

		return possiblePositions;
	}

}
