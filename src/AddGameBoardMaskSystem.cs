/*
 * Initialization that places the gameboard mask prefab under the mask container and copies two
 * fade thresholds from the main camera's controller into the shared board materials. The mask is
 * positioned against the camera offset and scaled to the active area height plus a margin. Both
 * values are divided by the camera's x scale so they fit the camera's scale. upper and lower are
 * public statics that keep the last values set.
 */
using Entitas;
using UnityEngine;


public class AddGameboardMaskSystem : ISetPool, IInitializeSystem {

    Pool _corePool;
    /// <summary>
    /// Extra height added to the active area. For example, an active height of 9 gives a mask 11.2
    /// units tall before dividing by the camera scale.
    /// </summary>
    float _additionalHeight = 2.2f;

    public static float upper = 1f;
    public static float lower = 1f;

    public static readonly string[] materialWithGameboardMaterial = { "assets/assetbundlesources/coregame/shaders/gameboardelementmaterial.mat", "assets/assetbundlesources/coregame/shaders/gameboardmaskmaterial.mat" };

    public void SetPool(Pool corePool)
    {
        _corePool = corePool;
    }

    public void Initialize()
    {
        var maskContainer = _corePool.gameboardView.maskContainer;
        var mask = Assets.Instantiate<GameObject>("assets/assetbundlesources/coregame/gameboardmask.prefab");

        mask.transform.SetParent(maskContainer.transform, false);

        var cameraHeight = _corePool.cameraTransformOffset.value.y;
        var cam = Camera.main.GetComponent<CoreGameCameraController>();
        AddGameboardMaskSystem.upper = cam.upperGameBoardStartInViewport;
        AddGameboardMaskSystem.lower = cam.lowerGameBoardStartInViewport;

        AdjustShaders(upper, lower);

        mask.transform.localPosition = new Vector3(0, -cameraHeight + CameraPosition.PIVOT_OFFSET.y, 0f) /
            cam.transform.localScale.x;
        var height = _corePool.activeArea.height + _additionalHeight;
        mask.transform.localScale = new Vector3(20, height, 1) / cam.transform.localScale.x;
    }

    /// <summary>
    /// Writes both thresholds to each listed material asset, so every renderer sharing those
    /// materials changes at once.
    /// </summary>
    public static void AdjustShaders(float upper, float lower)
    {
        foreach (var matName in materialWithGameboardMaterial)
        {
            var mat = Assets.GetAsset<Material>(matName);
            mat.SetFloat("_FadeStart", upper);
            mat.SetFloat("_SecondFadeStart", lower);
        }
    }
}
