/*
 * At initialization, places one bring-down target marker prefab at row -1 of each valid exit
 * column. Each marker is parented under the gameboard's extras container while keeping its world
 * position. The pool must be set before Initialize runs.
 */
using Entitas;
using UnityEngine;

public class BringDownMarkerViewSystem : IInitializeSystem, ISetPool {
    private readonly int[] _validOutColumns;
    private Pool _pool;

    public BringDownMarkerViewSystem(int[] validOutColumns) {
        _validOutColumns = validOutColumns;
    }

    public void SetPool(Pool pool) {_pool = pool;}

    public void Initialize() {RenderBottomMarkers();}

    private void RenderBottomMarkers()
    {
        foreach (var column in _validOutColumns) { DrawMarker(column, -1);}
    }

    private void DrawMarker(int x, int y)
    {
        var marker = Assets.Instantiate<GameObject>("assets/assetbundlesources/coregame/bringdowntarget.prefab");
        marker.transform.position = new Vector3(x, y);
        marker.transform.SetParent(_pool.gameboardView.extrasContainer.transform, true);
    }
}
