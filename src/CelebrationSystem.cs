/*
 * Whenever cascade statistics change, sets the pool's celebrating flag if any threshold is
 * reached, then logs the statistics with the average number of cascades per move. This system sets
 * the flag but never clears it, and the log runs whether or not the flag was set.
 */
using Entitas;

public class CelebrationSystem : ISetPool, IReactiveSystem, IEnsureComponents {
    Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.CascadeStatistics.OnEntityAdded(); } }
    public IMatcher ensureComponents { get { return CoreMatcher.CascadeStatistics; } }

    public void SetPool(Pool pool)
    {
       _pool = pool;
    }

    public void Execute(System.Collections.Generic.List<Entity> entities)
    {
        var cascadeStatistics = _pool.cascadeStatistics;

        // Thresholds: at least 4 matches, 3 super gem activations, 2 companion gem activations, or
        // any super gem combination.
        var tooManyMatches = cascadeStatistics.numberOfMatches >= 4;
        var tooManySuperGemActivations = cascadeStatistics.numberOfActivatedSuperGems >= 3;
        var tooManyCompanionGemActivations = cascadeStatistics.numberOfActivatedCompanionGems >= 2;
        var hadSuperGemCombination = cascadeStatistics.hasSuperGemCombination;

        if (tooManyMatches || tooManySuperGemActivations || tooManyCompanionGemActivations || hadSuperGemCombination)
        {
            _pool.isCelebrating = true;
        }

        {
            var numberOfCascades = _pool.cascades.accumulated;
            var numberOfMoves = _pool.movesCount.made;
            // The count is cast to float so the fraction survives; 7 cascades over 2 moves gives
            // 3.5 rather than 3.
            var averageCascades = numberOfCascades / (float)numberOfMoves;

            NLog.Log.Info("Cascade Statistics: ø cascades: " + averageCascades
                + ", matches: " + cascadeStatistics.numberOfMatches
                + ", super: " + cascadeStatistics.numberOfActivatedSuperGems
                + ", companion: " + cascadeStatistics.numberOfActivatedCompanionGems
                + ", combi: " + cascadeStatistics.hasSuperGemCombination
                + ", celebrate: " + _pool.isCelebrating
                + ", length: " + cascadeStatistics.cascadeLength);
        }
    }
}
