/*
 * Each time it executes, destroys the shaped-match, score event, boss child and resolve
 * singletons. From all entities it removes swap, undo swap, movement, damage, jump and teleport
 * markers, along with animation delays, eater targets and activation flags. It then stops the
 * match hint countdown timer.
 */
using Entitas;

using Alsanor.Unity;

public class PhaseCleanupSystem : ISetPool, IExecuteSystem
{
	private Pool _pool;

	public PhaseCleanupSystem()
	{
	}

	public void SetPool( Pool pool )
	{
		_pool = pool;
	}

	public void Execute()
	{

		_pool.RemoveSingleEntity( CoreMatcher.ShapedMatches );
		_pool.RemoveSingleEntity( CoreMatcher.PreshapedMatches );

		// Clearing Swap and UndoSwap lets the next cycle add them again. CheckUndoSwapSystem uses
		// AddUndoSwap, which Entitas refuses on an entity that already has the component.
		_pool.RemoveComponentFromEntities( CoreMatcher.Swap );
		_pool.RemoveComponentFromEntities( CoreMatcher.UndoSwap );
		_pool.RemoveComponentFromEntities( CoreMatcher.InitialSpawn );
		_pool.RemoveComponentFromEntities( CoreMatcher.UpdateViewPosition );
		_pool.RemoveComponentFromEntities( CoreMatcher.Damaged );
		_pool.RemoveComponentFromEntities( CoreMatcher.CreatedByMatch );
		_pool.RemoveComponentFromEntities( CoreMatcher.Path );
		_pool.RemoveComponentFromEntities( CoreMatcher.ItemLoverJumpOnToHost );
		_pool.RemoveComponentFromEntities( CoreMatcher.ItemLoverJumpFromHostToHost );
		_pool.RemoveComponentFromEntities( CoreMatcher.ItemLoverJumpOffHost );
		_pool.RemoveComponentFromEntities( CoreMatcher.Teleported );

		_pool.RemoveSingleEntity( CoreMatcher.ScoreEvents );
		_pool.RemoveSingleEntity( CoreMatcher.BossChildSpawned );


		_pool.RemoveComponentFromEntities( CoreMatcher.TargetedByCompanion );

		_pool.RemoveComponentFromEntities( CoreMatcher.AnimationDelay );

		_pool.RemoveSingleEntity( CoreMatcher.ResolveGameBoard );

		_pool.RemoveComponentFromEntities( CoreMatcher.SuperGemEaterTarget );

		_pool.RemoveComponentFromEntities( CoreMatcher.SuperGemActivated );

		RemoveMatchHintCountdownTimer();
	}

	private void RemoveMatchHintCountdownTimer()
	{
		// Only the timer is removed and the flag cleared; the countdown entity itself is kept.
		if ( _pool.hasMatchHintCountdown ) {
			_pool.matchHintCountdownEntity.RemoveTimer();
			_pool.hasMatchHintCountdown = false;
		}
	}

}
