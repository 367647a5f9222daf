/*
 * Reacts when Damaged is added to a supergem and activates it with handlers that damage, recolor
 * or score the board. Execute runs three stages in order: combination activation yields score
 * events, those feed the supergem-plus-companion stage, and both results feed the activation of
 * the remaining reacting supergems.
 */
using System.Collections.Generic;
using Entitas;

public partial class ActivateSuperGemSystem : ISetPool, IReactiveSystem, IEnsureComponents, IExcludeComponents
{
    private ISupergemActivator _activator;
    private Pool _pool;

    public ActivateSuperGemSystem(ISupergemActivator activator = null)
    {
        // Without an injected activator a default SupergemActivator is used.
        _activator = activator ?? new SupergemActivator();
    }

    public TriggerOnEvent trigger
    {
        get { return CoreMatcher.Damaged.OnEntityAdded(); }
    }

    public IMatcher ensureComponents
    {
        get { return Matcher.AllOf(CoreMatcher.SuperGem, CoreMatcher.Damaged); }
    }
    public IMatcher excludeComponents
    {
        // An entity is excluded only when it carries both SuperGemActivated and
        // DamagedInNextRound, since an AllOf matcher must match in full.
        get { return Matcher.AllOf(CoreMatcher.SuperGemActivated, CoreMatcher.DamagedInNextRound); }
    }


    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        // A copy is used because GetSupergemsToActivate removes from the list it is given; the
        // reactive system's own list stays unchanged.
        var superGemEntitiesToActivate = new List<Entity>(entities);

        var scoreEvents = ActivateSupergemCombinations();
        var superGemEaterToActivate = ActivateSuperAndCompanionGemCombinations(scoreEvents);

        ActivateSupergems(superGemEntitiesToActivate, scoreEvents, superGemEaterToActivate);
    }

    private ISupergemHandler GetRandomSuperComboGemHandler(IntVector2 position)
    {
        // Draws 0, 1 or 2 with equal chance; each value picks one of three combination handlers,
        // and null comes back only for a value outside that range.
        var number = GameRandom.core.RandomInt(0, 3);
        switch (number)
        {
            case 0:
                return new LineBombCombinationHandler(_pool, position);
            case 1:
                return new BombCombinationHandler(_pool, position);
            case 2:
                return new LineRemoverCombinationHandler(_pool, position);
        }
        return null;
    }

    private static ShapedMatch GetMatchesOfType(Pool pool, ShapedMatchType type)
    {
        // Returns the first shaped match of the requested type, or null when the pool has no
        // ShapedMatches or none of that type.
        if (pool.hasShapedMatches)
        {
            foreach (var match in pool.shapedMatches.matches)
            {
                if (match.type == type)
                {
                    return match;
                }
            }
        }
        return null;
    }

    private static List<Entity> GetSuperGemsFromMatch(ShapedMatch match)
    {
        var result = new List<Entity>();
        // A null match gives an empty list, so this can follow GetMatchesOfType without a null
        // check.
        if (match != null)
        {
            foreach (var e in match.entities)
            {
                if (e.hasSuperGem)
                {
                    result.Add(e);
                }
            }
        }
        return result;
    }

    private static List<Entity> GetSupergemsToActivate(List<Entity> supergems, List<Entity> processedSupergems)
    {
        // Removes in place and returns the same list instance, not a new one.
        foreach (var supergem in processedSupergems)
        {
            supergems.Remove(supergem);
        }
        return supergems;
    }
}
