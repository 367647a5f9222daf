/*
 * Whenever the camera component is added, queues one camera animation toward the new position. The
 * animation uses the transform offset stored in the pool, so InitCameraSystem must already have
 * set that offset.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class AnimateCameraSystem : ISetPool, IReactiveSystem
{
    Pool _pool;
    public TriggerOnEvent trigger { get { return CoreMatcher.Camera.OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        var entity = entities.SingleEntity();

        Vector2 newCameraPosition = entity.camera.position;
        Vector3 cameraTransformOffset = _pool.cameraTransformOffset.value;
        _pool.QueueAnimation(new CameraAnimation(newCameraPosition, cameraTransformOffset));
    }
}
