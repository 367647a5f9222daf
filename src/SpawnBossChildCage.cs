/*
 * Spawns a boss's cage child. It picks a random top-layer CageHost among non-destroyed pieces in
 * the active area and applies the 's' definition there, with health set to the boss's childHealth
 * and tagged with the boss id. Nothing spawns when there is no host.
 */
using System.Linq;
using Entitas;
using UnityEngine;

public static class SpawnBossChildCage
{
	public static void Spawn(Pool pool, Entity boss, BasePieceDefinition cageDefinition)
	{
		Entity target = GetTarget(pool);
		if (target != null)
		{
			CreateCage(pool, boss, cageDefinition, target.gridPosition.position);
		}
	}

	private static Entity GetTarget(Pool pool)
	{
		Entity[] hosts = Grid.CreateGridForActiveArea(pool.GetEntities(CoreMatcher.GridPosition), pool.level.instance, pool.activeArea, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier)
									.GetTopGrid(CoreMatcher.CageHost)
									.ToArray();
		if (hosts.Length > 0)
		{
			int index = GameRandom.core.RandomInt(0, hosts.Length);
			return hosts[index];
		}

		return null;
	}

	private static Entity CreateCage(Pool pool, Entity boss, BasePieceDefinition cageDefinition, IntVector2 position)
	{
		Entity ret = pool.CreateEntity();
		// childHealth is encoded as a health character, which the cage definition reads back as
		// its health.
		var cageProperties = new GemProperties(GameBoardConverter.IntToChar(boss.boss.childHealth), ' ');
		cageDefinition.Apply(ret, 's', cageProperties, position.x, position.y);
		// SpawnedByBoss ties the new cage to the boss id that spawned it.
		ret.AddSpawnedByBoss(boss.boss.id);
		return ret;
	}
}
