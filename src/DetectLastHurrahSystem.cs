/*
 * Starts the last hurrah when a game is won with moves or super gems still left, storing the moves
 * left and setting the score multiplier to 2.5. Adding LastHurrah then triggers the systems that
 * fire super gems, score leftover moves and spawn combo gems.
 */
using Entitas;

/// Guaranteed
/// Entities: GameOverComponent
public class DetectLastHurrahSystem : ISetPool, IReactiveSystem
{
    Pool _pool;

    public TriggerOnEvent trigger
    {
        get { return CoreMatcher.GameOver.OnEntityAdded(); }
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(System.Collections.Generic.List<Entity> entities)
    {
        var outcome = entities.SingleEntity().gameOver.outcome;
        if (outcome == Outcome.Won)
        {
            var movesLeft = _pool.MovesLeft();
            var supergemsLeft = _pool.GetEntities(Matcher.AnyOf(CoreMatcher.SuperGem)).Length;
            // A win with 0 moves but 2 super gems still starts a hurrah, storing movesLeft as 0.
            bool hasHurrah = movesLeft > 0 || supergemsLeft > 0;

            if (hasHurrah)
            {
                _pool.ReplaceLastHurrah(movesLeft);
                _pool.ReplaceScoreMultiplier(2.5f);
            }
        }
    }
}
