/*
 * Reacts when Damaged is added to an entity that has Health, is not being destroyed and is a bomb,
 * super bomb or mega gem, and flags it isDamagedInNextRound. A mega gem gets the flag only when
 * its type is BombBomb; every other match gets it.
 */
using Entitas;
using System.Collections.Generic;

public class SetDamageInNextRoundSystem : IReactiveSystem, IEnsureComponents, IExcludeComponents
{
    public TriggerOnEvent trigger
    {
        get { return CoreMatcher.Damaged.OnEntityAdded(); }
    }

    public IMatcher excludeComponents
    {
        get { return CoreMatcher.Destroy; }
    }

    public IMatcher ensureComponents
    {
        get
        {
            return Matcher.AllOf(
                CoreMatcher.Health,
                CoreMatcher.Damaged
            ).AnyOf(
                CoreMatcher.Bomb,
                CoreMatcher.SuperBomb,
                CoreMatcher.MegaGem
            );
        }
    }

    public void Execute( List<Entity> entities )
    {
        foreach (var e in entities)
        {
            if (e.hasMegaGem)
            {
                if(e.megaGem.type == MegaGemType.BombBomb)
                {
                    e.isDamagedInNextRound = true;
                }
            }
            else
            {
                e.isDamagedInNextRound = true;
            }
        }
    }
}
