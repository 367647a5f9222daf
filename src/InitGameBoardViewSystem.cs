/*
 * Creates the containers the board's views are put in and stores them in the core pool's
 * GameboardView: a board root holding the piece views and the background tiles, the mask container
 * on the main camera (the mask is placed in the camera's space and follows it), and the extras
 * container for markers and hovering souls. CoreGameController destroys all but the extras
 * container when the level is left and only empties that one, so an existing one is used again.
 */
using Entitas;
using UnityEngine;

public class InitGameBoardViewSystem : ISetPool, IInitializeSystem
{
    const string ExtrasContainerName = "GameboardExtras";

    Pool _pool;

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Initialize()
    {
        var parent = new GameObject("Gameboard");
        var backgroundTiles = CreateChild("GameboardBackgroundTiles", parent.transform);
        var views = CreateChild("GameboardViews", parent.transform);
        var mask = CreateChild("GameboardMask", Camera.main.transform);
        var extras = GameObject.Find(ExtrasContainerName);
        if (extras == null)
        {
            extras = new GameObject(ExtrasContainerName);
        }

        _pool.SetGameboardView(parent, mask, views, backgroundTiles, extras);
    }

    static GameObject CreateChild(string name, Transform parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent, false);
        return child;
    }
}
