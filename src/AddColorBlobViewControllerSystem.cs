/*
 * Creates a colour blob view for each entity that gains ColorBlobViewControllerInfo and attaches
 * it as the entity's PieceViewController. The prefab is chosen by the entity's colour id. The blob
 * gets its info, health and a host state, where Occupied means an item lover sits on the same
 * board cell. Blobs that are not part of the initial spawn start hidden.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class AddColorBlobViewControllerSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem
{
    private Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.ColorBlobViewControllerInfo.OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var e in entities)
        {
            // The colour id replaces the 0 in the file name. For example, colorId 3 gives
            // ".../colorblob3.prefab".
            var blobPath = "assets/assetbundlesources/coregame/colorblob0.prefab".Replace("colorblob0.prefab", "colorblob" + e.colorId.value + ".prefab");

            var go = Assets.Instantiate<GameObject>(blobPath);
            var blobController = go.GetComponent<ColorBlobController>();

            blobController.Init(e.colorBlobViewControllerInfo.info);
            blobController.SetHealth(e.health.value);

            // Reads gridPosition unguarded here, even though the positioning step below checks
            // hasGridPosition.
            var isHostingItemLover = GetItemLover(_pool, e.gridPosition.position) != null;
            var state = isHostingItemLover ? HostAnimationState.Occupied : HostAnimationState.Idle;
            blobController.SetState(state);

            var boardGO = _pool.gameboardView.gameboardViewsContainer;

            go.transform.SetParent(boardGO.transform, false);

            if (e.hasGridPosition)
            {
                var pos = e.gridPosition.position;
                go.transform.position = new Vector3(pos.x, pos.y);
            }
            if (!e.isInitialSpawn)
            {
                blobController.Hide();
            }

            e.AddPieceViewController(blobController);
        }
    }

    /// <summary>
    /// Builds a whole-board grid from the item lover entities that have positions, leaving out
    /// destroyed ones and base cell modifiers. It then takes the layer for CageHost and converts
    /// the board position to that grid's local coordinates. Returns null when the position falls
    /// outside that grid.
    /// </summary>
    private Entity GetItemLover(Pool pool, IntVector2 position)
    {
        var grid = Grid.CreateGridForEntireBoard(pool.GetEntities(Matcher.AllOf(CoreMatcher.ItemLover, CoreMatcher.GridPosition)),
                                                 pool.level.instance,
                                                 GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier)
                                            .GetTopGrid(CoreMatcher.CageHost);
        var localPosition = grid.grid.GlobalToLocal(position);
        if (localPosition.HasValue)
        {
            return grid[localPosition.Value];
        }
        return null;
    }
}
