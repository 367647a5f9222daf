/*
 * Reacts to MegaGemViewControllerInfo by instantiating the prefab for the entity's mega gem type
 * and parenting it to the board views container. It then positions the view, plays its spawn and
 * queues a MegaGemAnticipation animation. Finally it attaches the controller as the entity's
 * PieceViewController.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class AddMegaGemViewControllerSystem : ISetPool, IReactiveSystem, IEnsureComponents
{
    public TriggerOnEvent trigger { get { return CoreMatcher.MegaGemViewControllerInfo.OnEntityAdded(); } }

    Pool _pool;

    public IMatcher ensureComponents { get { return CoreMatcher.MegaGemViewControllerInfo; } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            var megaGemController = Assets.Instantiate<GameObject>(GetMegaGemAsset(entity.megaGem.type)).GetComponent<PieceController>();
            var boardContainer = _pool.gameboardView.gameboardViewsContainer;
            megaGemController.gameObject.transform.SetParent(boardContainer.transform, false);

            if (entity.hasGridPosition)
            {
                // Position is set only when GridPosition exists. With a path, the view starts at
                // the path's first point instead of the grid cell.
                if (!entity.hasPath)
                {
                    megaGemController.gameObject.transform.position = entity.gridPosition.position;
                }
                else
                {
                    megaGemController.gameObject.transform.position = (UnityEngine.Vector3)entity.path.points[0];
                }
            }

            megaGemController.Spawn();

            // The anticipation is queued for the Despawn phase. For gems from a super gem eater,
            // subtracting 1 moves it to the AnimationPhase value just before Despawn.
            var delay = AnimationPhase.Despawn;
            if (entity.isSpawnedBySuperGemEater)
            {
                delay = delay - 1;
            }

            var megaGemAnticipation = new MegaGemAnticipation(entity.megaGem.type, delay);
            _pool.QueueAnimation(megaGemAnticipation);

            entity.AddPieceViewController(megaGemController);
        }
    }

    /// <summary>
    /// Maps each of the six listed MegaGemType values to its prefab path; any other type returns
    /// null.
    /// </summary>
    string GetMegaGemAsset(MegaGemType megaGem)
    {
        switch (megaGem)
        {
            case MegaGemType.BombBomb:
                return "assets/assetbundlesources/coregame/gemprefabs/megagems/megagem_bombbomb.prefab";
            case MegaGemType.LineBomb:
                return "assets/assetbundlesources/coregame/gemprefabs/megagems/megagem_bombline.prefab";
            case MegaGemType.LineColor:
                return "assets/assetbundlesources/coregame/gemprefabs/megagems/megagem_colorline.prefab";
            case MegaGemType.BombColor:
                return "assets/assetbundlesources/coregame/gemprefabs/megagems/megagem_colorbomb.prefab";
            case MegaGemType.ColorColor:
                return "assets/assetbundlesources/coregame/gemprefabs/megagems/megagem_colorcolor.prefab";
            case MegaGemType.LineLine:
                return "assets/assetbundlesources/coregame/gemprefabs/megagems/megagem_lineline.prefab";
            default:
                return null;
        }
    }
}
