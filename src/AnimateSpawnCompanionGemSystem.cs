/*
 * Builds the companion gem view for each entity that gains a companion gem soul. It instantiates
 * the prefab, initializes its controller, attaches that controller to the entity, places it at the
 * hover position under the gameboard's extras container, and starts the soul spawn. Unlike the
 * queued animations, all of this happens immediately.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class AnimateSpawnCompanionGemSystem : ISetPool, IReactiveSystem
{
    private Pool _corePool;

    public TriggerOnEvent trigger { get { return CoreMatcher.CompanionGemSoul.OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _corePool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var e in entities)
        {
            var hoverPosition = e.companionGemSoul.hoverPosition;
            var visibleAreaContainer = _corePool.gameboardView.extrasContainer;
            var companionGemObject = Assets.Instantiate<GameObject>("assets/assetbundlesources/coregame/gemprefabs/companiongem/companiongem.prefab");
            var companionGemController = companionGemObject.GetComponent<CompanionGemController>();
            companionGemController.Init();
            e.AddCompanionGemViewController(companionGemController);

            // The position is set before parenting; SetParent keeps world position by default, so
            // the hover position survives the reparenting.
            companionGemObject.transform.position = (Vector2)hoverPosition;
            companionGemObject.transform.SetParent(visibleAreaContainer.transform);

            companionGemController.SpawnSoul();
        }
    }
}
