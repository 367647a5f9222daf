/*
 * Initialization that scales the main camera's CoreGameCameraController to the active area's width
 * and height. It requires an ActiveArea on the pool and a main camera carrying that controller.
 */
using Entitas;
using UnityEngine;

public class InitCoreGameCameraControllerSystem : ISetPool, IInitializeSystem
{

    Pool _corePool;

    public void SetPool(Pool corePool)
    {
        _corePool = corePool;
    }

    public void Initialize()
    {
        var activeArea = _corePool.activeArea;
        var cameraController = Camera.main.GetComponent<CoreGameCameraController>();

        cameraController.ScaleCamera(activeArea.width, activeArea.height);
    }
}
