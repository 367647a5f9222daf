/*
 * Turns a swap involving special pieces into a single preshaped match. Swapped pieces are sorted
 * into supergems, companion gems and coloured non-supergems, then combinations are tested in a
 * fixed order: two supergems, a supergem with a companion, a colour-removing supergem with a
 * coloured piece, and two companions. The first case that fits writes one ShapedMatch to
 * PreshapedMatches; any other mix writes nothing.
 */
using System.Collections.Generic;
using Entitas;

public class FindSwapCombinationSystem : ISetPool, IReactiveSystem, IEnsureComponents
{
    Pool _pool;

    public IMatcher ensureComponents { get { return CoreMatcher.GridPosition; } }

    public TriggerOnEvent trigger { get { return Matcher.AllOf(CoreMatcher.Swap).OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        var clickEntities = _pool.GetEntities(Matcher.AllOf(CoreMatcher.GridPosition, CoreMatcher.Swap, CoreMatcher.ColorId)
            .NoneOf(CoreMatcher.SuperGem));

        var superGemMatches = _pool.GetEntities(
            Matcher.AllOf(CoreMatcher.GridPosition, CoreMatcher.Swap, CoreMatcher.SuperGem));

        var companionGemMatches = _pool.GetEntities(
            Matcher.AllOf(CoreMatcher.GridPosition, CoreMatcher.Swap, CoreMatcher.CompanionGem));

        var swapOriginPosition = SwapOriginPosition(entities);

        // Counts must be exact, so three swapped supergems, or a supergem with two coloured
        // pieces, fit no case.
        if (superGemMatches.Length == 2)
        {
            var superMatch = new ShapedMatch(0, ShapedMatchType.SupergemCombination, swapOriginPosition,
                superGemMatches);

            var shapedMatches = new[] {superMatch};
            _pool.SetPreshapedMatches(shapedMatches);
        }
        else if (superGemMatches.Length == 1 && companionGemMatches.Length == 1)
        {
            var supercompanionMatch = new ShapedMatch(0, ShapedMatchType.SuperAndCompanionGemCombination,
                swapOriginPosition, new[] {superGemMatches[0], companionGemMatches[0]});

            var shapedMatches = new[] {supercompanionMatch};
            _pool.SetPreshapedMatches(shapedMatches);
        }
        else if (superGemMatches.Length == 1 && clickEntities.Length == 1)
        {
            var supergem = superGemMatches[0];
            // A supergem that is not a colour remover, swapped with a coloured piece, produces no
            // preshaped match here.
            if (supergem.isColorRemover)
            {
                var clickEntity = clickEntities[0];
                // Unlike the other cases, this match is centred on the supergem itself instead of
                // the swap origin.
                var superMatch = new ShapedMatch(0, ShapedMatchType.SupergemCombination,
                    MatchIntersection.FromEntity(supergem), new[] {clickEntity, supergem});

                var shapedMatches = new[] {superMatch};
                _pool.SetPreshapedMatches(shapedMatches);
            }
        }
        else if (companionGemMatches.Length == 2)
        {
            var match = new ShapedMatch(0, ShapedMatchType.CompanionGemCombination, swapOriginPosition,
                companionGemMatches);

            var shapedMatches = new[] {match};
            _pool.SetPreshapedMatches(shapedMatches);
        }
    }

    /// <summary>
    /// The selected swapped piece gives the intersection; without one, a random entity from the
    /// triggering list is used.
    /// </summary>
    MatchIntersection SwapOriginPosition(List<Entity> entities)
    {
        foreach (var e in entities)
        {
            if (e.isSelected)
            {
                return MatchIntersection.FromEntity(e);
            }
        }

        var randomIndex = GameRandom.core.RandomInt(0, entities.Count);
        var entity = entities[randomIndex];
        return MatchIntersection.FromEntity(entity);
    }
}
