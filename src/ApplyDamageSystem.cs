/*
 * Lowers the health of entities that have just gained a list of damagers, skipping bosses and
 * entities still marked for next-round damage. Execute turns each list into one damage amount
 * through DoneByDamagers, subtracts it from health and flags the entity for destruction below 1.
 * It also marks the entity as gem-damaged this turn, and that flag is passed back into
 * DoneByDamagers on later runs.
 */
using System.Collections.Generic;
using Entitas;

public class ApplyDamageSystem : IReactiveSystem, IEnsureComponents, IExcludeComponents {

    public TriggerOnEvent trigger
    {
        get { return CoreMatcher.Damaged.OnEntityAdded(); }
    }

    public IMatcher excludeComponents
    {
        get { return Matcher.AnyOf(CoreMatcher.Boss, CoreMatcher.DamagedInNextRound); }
    }

    public IMatcher ensureComponents
    {
        get { return Matcher.AllOf(CoreMatcher.Health, CoreMatcher.Damaged); }
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var itemEntity in entities)
        {
            List<Damager> damagers = itemEntity.damaged.by;
            int damage = DoneByDamagers(damagers, itemEntity.isDamagedByGemThisTurn);
            if(damage > 0){
                itemEntity.ReplaceHealth(itemEntity.health.value - damage);
                // Health is not clamped, so any value below 1, negatives included, flags
                // destruction.
                if (itemEntity.health.value < 1)
                {
                    itemEntity.flagDestroy = true;
                }
            }

            if (damage > 0)
            {
                // This is set for any positive damage, companion-only damage included, so later
                // gem damagers add nothing while it stays set.
                itemEntity.isDamagedByGemThisTurn = true;
            }
        }
    }

    /// <summary>
    /// Each Companion adds one point and Undefined adds none. All other types, Delayed included,
    /// add one point together unless alreadyDamagedByGem. Example: two Companion and three other
    /// damagers give 2 + 1 = 3, or 2 when already gem-damaged.
    /// </summary>
    public static int DoneByDamagers(List<Damager> damagers, bool alreadyDamagedByGem = false)
    {
        int dmg = 0;
        bool gemDamage = false;
        foreach (var damager in damagers)
        {
            switch (damager.type)
            {
                case DamagerType.Undefined:
                    break;
                case DamagerType.Companion:
                    dmg += 1;
                    break;
                default:
                    if(!alreadyDamagedByGem){
                        gemDamage = true;
                    }
                    break;
            }
        }

        if (gemDamage)
        {
            ++dmg;
        }

        return dmg;
    }
}
