/*
 * Initialization that loads the level depth indicator only when it applies. It is set up for rooms
 * when the pool has rooms with at least one divider, and otherwise for digging when the active
 * area's y offset is positive. With neither, nothing is loaded.
 */
using Entitas;
using UnityEngine;


public class InitCoreGameLevelDepthIndicatorViewSystem : ISetPool, IInitializeSystem {

    Pool _corePool;

    public void SetPool(Pool pool)
    {
        _corePool = pool;
    }

    public void Initialize()
    {
        if (_corePool.hasRooms && _corePool.rooms.dividers.Length > 0)
        {
            var indicator = AddIndicator();
            indicator.InitForRooms();
        }
        else if (_corePool.activeArea.yOffset > 0)
        {
            var indicator = AddIndicator();
            indicator.InitForDigging();
        }
    }

    CoreGameLevelDepthIndicator AddIndicator()
    {
        // Loads a new indicator screen on every call, so each branch in Initialize calls it at
        // most once.
        var indicator = UIScreenLoader.Load<CoreGameLevelDepthIndicator>("Generated/UIScreens/CoreGameLevelDepthIndicator", UIScreenOptions.Default, 0);
        return indicator;
    }
}
