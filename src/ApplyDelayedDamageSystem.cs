/*
 * When the next-round marker is added, it becomes a Delayed damager with a fresh uid.
 */
using System.Collections.Generic;
using Entitas;

public class ApplyDelayedDamageSystem : IReactiveSystem, IEnsureComponents
{

    public TriggerOnEvent trigger
    {
        get { return CoreMatcher.DamagedInNextRound.OnEntityAdded(); }
    }

    public IMatcher ensureComponents
    {
        get { return CoreMatcher.DamagedInNextRound; }
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var itemEntity in entities)
        {
            // This is cleared first because ApplyDamageSystem skips entities that still carry the
            // marker.
            itemEntity.isDamagedInNextRound = false;
            itemEntity.DamagedBy(new Damager{
                type = DamagerType.Delayed, uid = DamagerUidGenerator.Next}
            );
        }

    }
}
