/*
 * Searches the board for matches whenever a piece gains a grid position or a board resolve is
 * requested, and accumulates them in the pool's ShapedMatches. An empty result leaves the pool
 * untouched; otherwise new matches are appended, so two stored plus three found gives five.
 */
using System.Collections.Generic;
using Entitas;

public class FindMatchesSystem : ISetPool, IMultiReactiveSystem
{
    Pool _pool;

    public TriggerOnEvent[] triggers
    {
        get
        {
            return new[]
            {
                CoreMatcher.GridPosition.OnEntityAdded(),
                CoreMatcher.ResolveGameBoard.OnEntityAdded()
            };
        }
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        var matches = GemMatcher.FindMatches(_pool, null);

        if (matches.Length <= 0) return;

        if (!_pool.hasShapedMatches)
        {
            _pool.SetShapedMatches(matches);
        }
        else
        {
            var existingMatches = new List<ShapedMatch>(_pool.shapedMatches.matches);
            existingMatches.AddRange(matches);
            _pool.ReplaceShapedMatches(existingMatches.ToArray());
        }
    }
}
