/*
 * At startup, centres the camera on the level's columns and on at most nine rows, records the
 * transform offset and places the main camera's transform to match. The main camera must carry a
 * CoreGameCameraController.
 */
using UnityEngine;
using Entitas;

public class InitCameraSystem : IInitializeSystem, ISetPool
{

    Pool _pool;

    readonly Level _level;

    public InitCameraSystem(Level level)
    {
        _level = level;
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Initialize()
    {
        //The camera is restricted to a nine row high viewport
        const int OnScreenRows = 9;
        // Example: 8 columns and 12 rows give a camera position of (4, 4.5); with 6 rows, y is 3.
        var rows = System.Math.Min(OnScreenRows, _level.rows);//even if the level is smaller then 9 row high
        float x = _level.columns / 2f;
        float y = rows / 2f;
        _pool.SetCamera(new Vector2(x, y), Vector2.zero);

        var camera = Camera.main;
        float yOffset = camera.GetComponent<CoreGameCameraController>().GetYOffset();
        // Keeping the current z leaves the camera's depth unchanged when the transform is placed.
        var cameraTransformOffset = new Vector3(0, yOffset, camera.transform.position.z);
        _pool.SetCameraTransformOffset(cameraTransformOffset);
        camera.transform.position = CameraPosition.GetCameraTransformPosition(_pool.camera.position, _pool.cameraTransformOffset.value);
    }
}
