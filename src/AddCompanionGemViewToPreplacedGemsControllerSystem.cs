/*
 * Reactive system that gives a companion-gem view to pieces that gain a CompanionGem component
 * while already having a piece view. For each triggered entity it instantiates the companion-gem
 * prefab and initializes it. It stores the view on a newly created, separate entity, then hands it
 * the piece's own view controller as host, together with the companion type and the piece's color
 * id.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class AddCompanionGemViewToPreplacedGemsControllerSystem : ISetPool, IReactiveSystem, IEnsureComponents, IExcludeComponents
{
    Pool _pool;
    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public TriggerOnEvent trigger
    {
        get
        {
            return CoreMatcher.CompanionGem.OnEntityAdded();
        }
    }

    public IMatcher ensureComponents
    {
        get
        {
            return CoreMatcher.PieceViewController;
        }
    }

    public IMatcher excludeComponents
    {
        get
        {
            // Triggered entities that carry a CompanionGemViewController component are filtered
            // out before Execute runs.
            return CoreMatcher.CompanionGemViewController;
        }
    }

    public void Execute(System.Collections.Generic.List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            var entityController = _pool.CreateEntity();

            var companionHostController = Assets.Instantiate<GameObject>("assets/assetbundlesources/coregame/gemprefabs/companiongem/companiongem.prefab").GetComponent<CompanionGemController>();
            companionHostController.Init();
            entityController.AddCompanionGemViewController(companionHostController);
            // A C# cast, so the piece's view controller must implement ICompanionGemHostController
            // or an InvalidCastException is thrown.
            var gem = (ICompanionGemHostController)entity.pieceViewController.viewController;

            companionHostController.CreateCompanionGem(entity.companionGem.companionType, gem, entity.colorId.value);


        }
    }
}
