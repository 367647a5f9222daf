/*
 * Resolves overlaps among the preshaped matches before they become final. When PreshapedMatches is
 * added to its single entity, each match is compared with every other. A match that touches no
 * other is kept, and each intersecting pair goes through AddStronger, which decides by match type
 * which of the two survive. The result, without duplicates, replaces ShapedMatches on the pool.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class SquareMatchFilterSystem :  ISetPool, IReactiveSystem,  IEnsureComponents, IClearReactiveSystem
{
    private Pool _core;


    public TriggerOnEvent trigger { get { return CoreMatcher.PreshapedMatches.OnEntityAdded(); }}

    public IMatcher ensureComponents { get { return CoreMatcher.PreshapedMatches; }}

    public void SetPool(Pool pool)
    {
        _core = pool;
    }


    public void Execute(List<Entity> entities)
    {
        Entity preshapedMatchEntity = entities.SingleEntity();

        RemoveWeakerSquareMatches(preshapedMatchEntity.preshapedMatches.matches);
    }

    public void RemoveWeakerSquareMatches(ShapedMatch[] matches)
    {
        List<ShapedMatch> uniqueStrongerMatches = SagaPool.shapedMatchLists.Get();

        for (int i = 0, nmatches = matches.Length; i < nmatches; i++)
        {
            bool intersection = false;
            ShapedMatch currentMatch = matches[i];
            for (int j = 0; j < nmatches; j++)
            {
                var otherMatch = matches[j];
                if (j == i) continue;
                bool pairIntersects = currentMatch.Intersects(otherMatch);
                intersection |= pairIntersects;
                if (pairIntersects)
                {
                    // Example: if square S overlaps regular R, the pair (S,R) keeps both and (R,S)
                    // adds nothing, giving [S,R].
                    AddStronger(currentMatch, otherMatch, uniqueStrongerMatches);
                }
            }
            if (!intersection)
            {
                AddUnique(currentMatch, uniqueStrongerMatches);
            }
        }
        // ToArray copies the list before it returns to the shared list pool.
        _core.ReplaceShapedMatches(uniqueStrongerMatches.ToArray());

        SagaPool.shapedMatchLists.Push(uniqueStrongerMatches);
    }

    private void AddStronger(ShapedMatch match1, ShapedMatch match2, List<ShapedMatch> result)
    {
        // Each call judges match1 against match2 only; the reverse pair is handled when the outer
        // loop reaches the other match. A non-square match1 paired with a square match2 adds
        // nothing here, and two intersecting squares add nothing for each other.
        if (match1.type == ShapedMatchType.Square && match2.type == ShapedMatchType.Regular)
        {
            AddUnique(match1, result);
            AddUnique(match2, result);
        }
        else if (match1.type == ShapedMatchType.Square && match2.type != ShapedMatchType.Square)
        {
            AddUnique(match2, result);
        }
        else if (match1.type != ShapedMatchType.Square && match2.type != ShapedMatchType.Square)
        {
            AddUnique(match1, result);
        }
    }

    private void AddUnique(ShapedMatch match, List<ShapedMatch> matches)
    {
        if (!matches.Contains(match))
        {
            matches.Add(match);
        }
    }
}
