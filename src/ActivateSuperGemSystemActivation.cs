/*
 * The rest of ActivateSuperGemSystem: fires the swap combinations first (two supergems, a color
 * remover and a gem, a supergem and a companion gem), then every other damaged supergem once per
 * phase, and adds the score events the handlers report. SuperGemActivated marks what has fired.
 */
using System.Collections.Generic;
using Entitas;

public partial class ActivateSuperGemSystem
{
    private List<ScoreEvent> ActivateSupergemCombinations()
    {
        var scoreEvents = new List<ScoreEvent>();
        var match = GetMatchesOfType(_pool, ShapedMatchType.SupergemCombination);
        var supergems = GetSuperGemsFromMatch(match);
        if (match == null || match.entities.Length != 2 || supergems.Exists(e => e.isSuperGemActivated))
        {
            return scoreEvents;
        }

        foreach (var supergem in supergems)
        {
            supergem.isSuperGemActivated = true;
        }

        var first = match.entities[0];
        var second = match.entities[1];
        if (SuperGemHelper.GetCombinationMegagemDefinition(first, second) != null)
        {
            // ActivateMegaGemSystem merged the two into a mega gem, which DestroyMegaGemSystem fires.
            foreach (var supergem in supergems)
            {
                supergem.flagDestroy = true;
            }
        }
        else
        {
            var handler = SuperGemHelper.GetCombinationHandler(_pool, first, second, match.intersection.position);
            if (handler != null)
            {
                _activator.Activate(handler, scoreEvents.Add);
            }
        }
        return scoreEvents;
    }

    /// <summary>
    /// A supergem swapped with a companion gem fires a random super combination instead of its own
    /// effect; the companion gem fires through ActivateCompanionGemSystem. Returns those supergems.
    /// </summary>
    private List<Entity> ActivateSuperAndCompanionGemCombinations(List<ScoreEvent> scoreEvents)
    {
        var supergems = GetSuperGemsFromMatch(GetMatchesOfType(_pool, ShapedMatchType.SuperAndCompanionGemCombination));
        foreach (var supergem in supergems)
        {
            if (!supergem.isSuperGemActivated)
            {
                supergem.isSuperGemActivated = true;
                _activator.Activate(GetRandomSuperComboGemHandler(supergem.gridPosition.position), scoreEvents.Add);
            }
        }
        return supergems;
    }

    private void ActivateSupergems(List<Entity> supergems, List<ScoreEvent> scoreEvents, List<Entity> combinedSupergems)
    {
        foreach (var supergem in GetSupergemsToActivate(supergems, combinedSupergems))
        {
            if (!supergem.isSuperGemActivated)
            {
                supergem.isSuperGemActivated = true;
                _activator.Activate(GetSupergemHandler(supergem), scoreEvents.Add);
            }
        }

        foreach (var scoreEvent in scoreEvents)
        {
            _pool.AddScoreEvent(scoreEvent);
        }
    }

    /// <summary>
    /// A last-hurrah combo gem fires a random super combination, and a color remover on its own
    /// removes the most abundant color.
    /// </summary>
    private ISupergemHandler GetSupergemHandler(Entity supergem)
    {
        var position = supergem.gridPosition.position;
        if (supergem.isComboSupergem)
        {
            return GetRandomSuperComboGemHandler(position);
        }
        if (supergem.isColorRemover)
        {
            return new ColorRemoveMostAbundantHandler(_pool, supergem);
        }
        var colorId = supergem.hasColorId ? supergem.colorId.value : -1;
        return SuperGemHelper.GetSuperGemHandler(_pool, supergem.superGem.type, colorId, position, false);
    }
}
