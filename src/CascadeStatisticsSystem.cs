/*
 * Accumulates cascade statistics each time shaped matches appear or a super gem or companion gem
 * is damaged. Every Execute call, whatever the batch size, first creates zeroed statistics if they
 * are absent. It then builds the new totals from the old ones and writes them back in one replace,
 * which CelebrationSystem reacts to. Gem counts come from querying the whole pool, not from the
 * triggering entities.
 */
using Entitas;
using UnityEngine;

public class CascadeStatisticsSystem : ISetPool, IMultiReactiveSystem
{
    Pool _pool;

    /// <summary>
    /// These matchers serve both the triggers and the counting queries, so what triggers a step is
    /// also what gets counted.
    /// </summary>
    readonly IAllOfMatcher activatedSuperGemMatcher = Matcher.AllOf(CoreMatcher.SuperGem, CoreMatcher.Damaged);
    readonly IAllOfMatcher activatedCompanionGemMatcher = Matcher.AllOf(CoreMatcher.CompanionGem, CoreMatcher.Damaged);

    public TriggerOnEvent[] triggers {
        get {
            return new [] {
                CoreMatcher.ShapedMatches.OnEntityAdded(),
                activatedSuperGemMatcher.OnEntityAdded(),
                activatedCompanionGemMatcher.OnEntityAdded()
            };
        }
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(System.Collections.Generic.List<Entity> entities)
    {
        EnsureCascadeStatistics();

        var cascadeStatistics = _pool.cascadeStatistics;

        // This grows by one per Execute call, so a batch of several triggering entities counts as
        // a single step.
        var newCascadeLength = cascadeStatistics.cascadeLength + 1;
        var newNumberOfMatches = NewNumberOfMatches(cascadeStatistics);
        var newNumberOfActivatedSuperGems = NewNumberOfActivatedSuperGems(cascadeStatistics);
        var newNumberOfActivatedCompanionGems = NewNumberOfActivatedCompanionGems(cascadeStatistics);
        var hasSuperGemCombination = HasSuperGemCombination(cascadeStatistics);
        _pool.ReplaceCascadeStatistics(newCascadeLength, newNumberOfMatches, newNumberOfActivatedSuperGems, newNumberOfActivatedCompanionGems, hasSuperGemCombination);
    }

    void EnsureCascadeStatistics()
    {
        if (!_pool.hasCascadeStatistics)
        {
            _pool.ReplaceCascadeStatistics(0, 0, 0, 0, false);
        }
    }

    int NewNumberOfActivatedSuperGems(CascadeStatisticsComponent cascadeStatistics)
    {
        // Counts every damaged super gem present now; for example, 2 accumulated plus 3 damaged in
        // this step gives 5.
        var activatedInThisStep = _pool.GetEntities(activatedSuperGemMatcher).Length;
        var newAccumulated = cascadeStatistics.numberOfActivatedSuperGems;
        newAccumulated += activatedInThisStep;
        return newAccumulated;
    }

    int NewNumberOfActivatedCompanionGems(CascadeStatisticsComponent cascadeStatistics)
    {
        var activatedInThisStep = _pool.GetEntities(activatedCompanionGemMatcher).Length;
        var newAccumulated = cascadeStatistics.numberOfActivatedCompanionGems;
        newAccumulated += activatedInThisStep;
        return newAccumulated;
    }

    int NewNumberOfMatches(CascadeStatisticsComponent cascadeStatistics)
    {
        if (!_pool.hasShapedMatches)
        {
            return cascadeStatistics.numberOfMatches;
        }

        var shapedMatches = _pool.shapedMatches.matches;
        var accumulated = cascadeStatistics.numberOfMatches;

        // At most one match is added per step. Three regular matches in one step raise the total
        // by one, and a step with only combinations adds nothing.
        var hasRegularMatch = false;
        foreach (var shapedMatch in shapedMatches)
        {
            if (IsRegularOrShapedMatch(shapedMatch))
            {
                hasRegularMatch = true;
                break;
            }
        }

        accumulated += hasRegularMatch ? 1 : 0;
        return accumulated;
    }

    bool HasSuperGemCombination(CascadeStatisticsComponent cascadeStatistics)
    {
        // Once this is true, it stays true for the rest of the accumulated statistics.
        if (cascadeStatistics.hasSuperGemCombination)
        {
            return true;
        }

        if (!_pool.hasShapedMatches)
        {
            return false;
        }

        var shapedMatches = _pool.shapedMatches.matches;
        foreach (var shapedMatch in shapedMatches)
        {
            if (shapedMatch.type == ShapedMatchType.SupergemCombination)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A regular or shaped match is any type other than None and the two combination types.
    /// </summary>
    static bool IsRegularOrShapedMatch(ShapedMatch shapedMatch)
    {
        var matchType = shapedMatch.type;
        return matchType != ShapedMatchType.CompanionGemCombination &&
            matchType != ShapedMatchType.SupergemCombination &&
            matchType != ShapedMatchType.None;
    }
}
