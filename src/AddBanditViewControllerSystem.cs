/*
 * Creates the bandit view for each entity that gains BanditViewControllerInfo and attaches it as
 * the entity's PieceViewController. The view is parented under the game board's view container and
 * moved to the entity's grid position, and its starting state is picked from the entity's
 * components.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class AddBanditViewControllerSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem, IEnsureComponents {
    private Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.BanditViewControllerInfo.OnEntityAdded(); } }
    public IMatcher ensureComponents { get { return CoreMatcher.BanditViewControllerInfo; } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var e in entities) {
            var rootGO = Assets.Instantiate<GameObject>("assets/assetbundlesources/coregame/bandit.prefab");

            var banditController = rootGO.GetComponent<BanditController>();
           
            var boardGO = _pool.gameboardView.gameboardViewsContainer;

            // Passing false keeps the prefab's local transform values. The world position is then
            // overwritten below when the entity has a grid position.
            banditController.gameObject.transform.SetParent(boardGO.transform, false);

            if (e.hasGridPosition)
            {
                var pos = e.gridPosition.position;
                banditController.gameObject.transform.position = new Vector3(pos.x, pos.y);
            }

            // Without Health the controller's Init is never called. When Health is present, Caged
            // takes precedence over BanditHidden, and Idle is the fallback.
            if (e.hasHealth)
            {
                if (e.hasCaged)
                {
                    banditController.Init(BanditViewState.Caged, e.health.value);
                }
                else if (e.isBanditHidden)
                {
                    banditController.Init(BanditViewState.Hidden, e.health.value);
                }
                else
                {
                    banditController.Init(BanditViewState.Idle, e.health.value);
                }
            }

            e.AddPieceViewController(banditController);
        }
    }
}
