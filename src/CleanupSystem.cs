/*
 * Each time it executes, destroys the score, celebration, move hint and similar singleton
 * entities, strips companion and boss marker components from every entity carrying them, and
 * destroys all companion attack and gem soul entities.
 */
using Entitas;
using Entitas.Unity.VisualDebugging;

using UnityEngine.Assertions;

using Alsanor.Unity;

public class CleanupSystem : ISetPool, IExecuteSystem
{
	private Pool _pool;

	public CleanupSystem()
	{
	}

	public void SetPool( Pool pool )
	{
		_pool = pool;
	}

	public void Execute()
	{
		// RemoveSingleEntity does nothing when the singleton is absent, so these calls are
		// harmless on a cycle where nothing was set.
		_pool.RemoveSingleEntity( CoreMatcher.CascadeStatistics );
		_pool.RemoveSingleEntity( CoreMatcher.Celebrating );
		_pool.RemoveSingleEntity( CoreMatcher.EmphasizePossibleMoves );
		_pool.RemoveSingleEntity( CoreMatcher.ActiveCompanionGems );
		_pool.RemoveSingleEntity( CoreMatcher.ScoreQueue );

		_pool.RemoveComponentFromEntities( CoreMatcher.TargetedByCompanion );
		_pool.RemoveComponentFromEntities( CoreMatcher.BanditDidOccupy );
		_pool.RemoveComponentFromEntities( CoreMatcher.CompanionCharging );
		_pool.RemoveComponentFromEntities( CoreMatcher.OilSpawnedByBoss );

		_pool.DestroyEntitiesWithComponent( CoreMatcher.CompanionAttack );
		_pool.DestroyEntitiesWithComponent( CoreMatcher.CompanionGemSoul );
	}

}
