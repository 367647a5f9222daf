/*
 * Turns a merge swap of two supergems into one combination megagem. Execute acts only on a batch
 * of exactly two entities whose swaps are both MergeSwap. It tells the moved gem from the other
 * gem by comparing positions with the first entity's swap endpoints. It then asks SuperGemHelper
 * for the combined definition and applies that to a new entity at the other gem's cell.
 */
using System.Collections.Generic;
using Entitas;
using Alsanor.Unity.RuntimeTypes;

public class ActivateMegaGemSystem : ISetPool, IReactiveSystem, IEnsureComponents
{
    
    private Pool _core;

    public TriggerOnEvent trigger { get { return CoreMatcher.Swap.OnEntityAdded(); }}

    public IMatcher ensureComponents { get { return CoreMatcher.Swap; } }

    public void SetPool(Pool pool)
    {
        _core = pool;
    }

    public void Execute(List<Entity> entities)
    {

        if (SwappedSupergems(entities))
        {
            // Entity 0 counts as the moved gem when it stands on its own swap's from cell;
            // otherwise entity 1 does.
            Entity movedSuperGem = entities[0].gridPosition.position == entities[0].swap.from ? entities[0] : entities[1];
            Entity otherSupergem = entities[0].gridPosition.position == entities[0].swap.to ? entities[0] : entities[1];

            BaseMegaGemDefinition combinationSuperGem = SuperGemHelper.GetCombinationMegagemDefinition(movedSuperGem, otherSupergem);

            var superGemEntity = _core.CreateEntity();

            combinationSuperGem.Apply(superGemEntity, combinationSuperGem.symbol, null, otherSupergem.gridPosition.position.x, otherSupergem.gridPosition.position.y);
        }
    }

    private bool SwappedSupergems(List<Entity> entities)
    {
        if (entities.Count != 2) return false;
        if (entities[0].swap.type != SwapType.MergeSwap) return false;
        if (entities[1].swap.type != SwapType.MergeSwap) return false;

        return true;
    }
}
