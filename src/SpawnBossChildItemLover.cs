/*
 * Spawns an 'l' item lover near a boss's cells. Candidates are gems or ItemLoverHosts that are
 * neither destroyed nor holding a HostState. One is picked at random from those whose mean
 * distance to all of this boss's positioned cells is within 1 of the smallest mean. A free host is
 * taken as Occupied and the item lover jumps onto it; any other target has the spawn delay added
 * to its animation delay and is damaged by an ItemLover.
 */
using System;
using System.Linq;
using Entitas;

public static class SpawnBossChildItemLover
{
	public static void Spawn(Pool pool, Entity boss, BasePieceDefinition itemLoverDefinition)
	{
		BossType bossType = boss.boss.id;
		Entity targetEntity = GetTargetEntity(bossType, pool);

		if(targetEntity != null)
		{
			Entity itemLover = CreateItemLover(boss, targetEntity.gridPosition.position, pool, itemLoverDefinition);

      // if itemLover landed on a host, let him jump on instead of damage the host
      if (targetEntity.isItemLoverHost && !targetEntity.hasHostState)
      {
        itemLover.isItemLoverJumpOnToHost = true;
        // Setting HostState also removes this host from later candidate queries, which exclude
        // HostState.
        targetEntity.ReplaceHostState(HostState.Occupied);
      }
      else // damage underlying piece if we present
      {
        float delayDuration = 0.0f;
        delayDuration = AnimationDurations.instance.BossChildItemLoverDelay;

        if(targetEntity.hasAnimationDelay)
				{
          // Delays stack. For example, an existing delay of 0.5 plus a spawn delay of 0.3 gives
          // 0.8, so the hit waits for earlier animations.
          delayDuration += targetEntity.animationDelay.value;
				}

        targetEntity.ReplaceAnimationDelay(delayDuration);
        targetEntity.DamagedBy(DamagerType.ItemLover);
      }

		}
	}

	private static Entity GetTargetEntity(BossType bossType, Pool pool)
	{
		IntVector2[] bossPositions = pool.GetEntities(Matcher.AllOf(CoreMatcher.Boss, CoreMatcher.GridPosition))
								.Where(e => e.boss.id == bossType)
								.Select(e => e.gridPosition.position)
								.ToArray();

    var potentialHostPieces = pool.GetEntities
    (
       Matcher.AllOf(CoreMatcher.GridPosition).AnyOf(CoreMatcher.Gem, CoreMatcher.ItemLoverHost)
       .NoneOf(CoreMatcher.Destroy, CoreMatcher.HostState)
    );

		// With no candidates, FirstOrDefault gives 0 and potentialHosts is empty. Once candidates
		// exist, bossType needs at least one positioned cell, because Average over an empty
		// sequence throws.
		float closestDistance = potentialHostPieces
																.Select(e => bossPositions.Average(bossPos => UnityEngine.Vector3.Distance(e.gridPosition.position, bossPos)))
																.OrderBy(dist => dist)
																.FirstOrDefault();

		// The tolerance of 1 keeps near ties. For example, mean distances 2.0, 2.6 and 3.1 keep
		// the first two.
		Entity[] potentialHosts = potentialHostPieces
																						.Where(e => Math.Abs(bossPositions.Average(bossPos => UnityEngine.Vector3.Distance(e.gridPosition.position, bossPos)) - closestDistance) < 1f)
																						.ToArray();

		if(potentialHosts.Length > 0)
		{
			return potentialHosts[GameRandom.core.RandomInt(0, potentialHosts.Length)];
		}
		else
		{
			return null;
		}
	}

	private static Entity CreateItemLover(Entity boss, IntVector2 position, Pool pool, BasePieceDefinition itemLoverDefinition)
	{
		Entity ret = pool.CreateEntity();
		var GemProperties = new GemProperties(GameBoardConverter.IntToChar(boss.boss.childHealth), ' ');
		itemLoverDefinition.Apply(ret, 'l', GemProperties, position.x, position.y);
		// The spawned piece carries the boss id, like the cage child.
		ret.AddSpawnedByBoss(boss.boss.id);
		return ret;
	}
}
