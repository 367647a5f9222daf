/*
 * Holds an entity's damagers, each a type plus a uid, with extensions that add a damager while
 * keeping uids unique. The first damager creates the component. Later ones are appended to the
 * same list, and the component is then replaced so the change is announced.
 */
using System.Collections.Generic;
using Entitas;

public class Damager
{
    public DamagerType type;
    public int uid;

    public Damager() { }

    public Damager(DamagerType type, int uid)
    {
        this.type = type;
        this.uid = uid;
    }
}

[Core]
public class DamagedComponent : IComponent
{
    public List<Damager> by;
}

public static class DamagedComponentExtension
{
    public static void DamagedBy(this Entity entity, DamagerType damagerType)
    {
        entity.DamagedBy(new Damager{type = damagerType, uid = DamagerUidGenerator.Next});
    }

    public static void DamagedBy(this Entity entity, DamagerType damagerType, int damagerUid)
    {
        entity.DamagedBy(new Damager{type = damagerType, uid = damagerUid});
    }
    
    public static void DamagedBy(this Entity entity, Damager damager)
    {
        if (entity.hasDamaged)
        {
            List<Damager> damagers = entity.damaged.by;
            bool add = true;
            foreach (var damag in damagers)
            {
                // A damager whose uid is already listed is dropped, so one source never counts
                // twice.
                if (damag.uid == damager.uid)
                {
                    add = false;
                    break;
                }
            }

            if (add)
            {
                damagers.Add(damager);
                entity.ReplaceDamaged(damagers);
            }
        }
        else
        {
            entity.AddDamaged(new List<Damager>(){damager});
        }
        
    }
}
