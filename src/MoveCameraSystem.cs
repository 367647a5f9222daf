/*
 * When the active area is set, centres the camera horizontally on the level and vertically on the
 * area. The previous position is kept as oldPosition for the hover animation.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class MoveCameraSystem : ISetPool, IReactiveSystem
{

    Pool _pool;
    public TriggerOnEvent trigger { get { return CoreMatcher.ActiveArea.OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        Vector2 oldCamera = _pool.camera.position;
        ActiveAreaComponent activeArea = _pool.activeArea;
        Level level = _pool.level.instance;

        float x = level.columns / 2.0f;
        // Example: a yOffset of 3 and a height of 9 give y = 7.5.
        float y = activeArea.yOffset + activeArea.height / 2.0f;

        _pool.ReplaceCamera(new Vector2(x, y), oldCamera);
    }
}
