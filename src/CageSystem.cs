/*
 * Keeps the entities that share a cage's grid cell in step with that cage whenever the cage
 * appears, is marked for destruction, gains a bandit or gains a super gem eater. The cell's other
 * occupants are gathered first. A bandit-occupied cage then damages super gems, destroys plain
 * gems and cages or releases bandits. An ordinary cage cages its hosts, or releases everything in
 * the cell once it is flagged for destroy. Cages can become damagable by neighbors on both paths.
 */
using System.Collections.Generic;
using Entitas;
public class CageSystem : ISetPool, IMultiReactiveSystem, IEnsureComponents
{
    Pool _pool;

    public TriggerOnEvent[] triggers
    {
        get
        {
            return new[]
            {
                CoreMatcher.Cage.OnEntityAdded(),
                CoreMatcher.Destroy.OnEntityAdded(),
                CoreMatcher.OccupiedByBandit.OnEntityAdded(),
                CoreMatcher.SuperGemEater.OnEntityAdded()
            };
        }
    }

    public IMatcher ensureComponents { get { return Matcher.AllOf(CoreMatcher.Cage, CoreMatcher.GridPosition); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var cage in entities)
        {
            var cagePos = cage.gridPosition.position;
            var othersAtSamePos = _pool.GetEntitiesWithPosition(cagePos);
            // The cage shares its own position, so it is removed here to keep it from acting on
            // itself.
            othersAtSamePos.Remove(cage);

            if (cage.isOccupiedByBandit)
            {
                foreach (var entity in othersAtSamePos)
                {
                    if (entity.hasSuperGem)
                    {
                        entity.DamagedBy(DamagerType.CagedAndBanditOccupied, DamagerUidGenerator.Next);
                    }
                    else if (entity.isGem)
                    {
                        entity.flagDestroy = true;
                    }
                    else if (entity.isBandit)
                    {
                        if (!cage.flagDestroy)
                        {
                            entity.CageEntity(cage);
                        }
                        else
                        {
                            entity.UncageEntity(cage);
                        }
                    }


                    // This is set inside the loop, so a bandit-occupied cage that is alone in its
                    // cell is left unchanged.
                    cage.isDamagableByNeighbor = true;
                }
            }
            else
            {
                if (!cage.flagDestroy)
                {
                    Cage(cage, othersAtSamePos);
                }
                else
                {
                    Uncage(cage, othersAtSamePos);
                }
            }
        }
    }

    /// <summary>
    /// Every occupant blocks super gem spawning, but only cage hosts are caged and have trickling
    /// disabled with this cage as owner.
    /// </summary>
    void Cage(Entity cage, System.Collections.Generic.HashSet<Entity> othersAtSamePos)
    {
        foreach (var entity in othersAtSamePos)
        {
            entity.doesBlockSpawnSupergems = true;

            if(entity.isCageHost)
            {
                entity.CageEntity(cage);
                entity.DisableTrickling(cage);
            }

            if (entity.isBlocker || entity.hasSuperGemEater)
            {
                cage.isDamagableByNeighbor = true;
            }
        }
    }

    /// <summary>
    /// Reverses the spawn block, the cage and the trickling change for every occupant, whether it
    /// is a cage host or not.
    /// </summary>
    void Uncage(Entity cage, System.Collections.Generic.HashSet<Entity> othersAtSamePos)
    {
        foreach (var entity in othersAtSamePos)
        {
            entity.doesBlockSpawnSupergems = false;
            entity.UncageEntity(cage);
            entity.RemoveDisableTrickling(cage);
        }
    }

}
