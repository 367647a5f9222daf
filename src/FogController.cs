/*
 * Drives the scene's fog every LateUpdate: start and end distances are blended between a near pair
 * and a far pair, using a curve evaluated at the world map camera's zoom. While a fade runs, Fade
 * also moves the fog colour and both pairs from saved snapshots toward the locked or initial
 * settings over a set time. It then stores the reached pairs as the new snapshots. Start must run
 * first so the camera reference and the snapshots exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class FogController : MonoBehaviour
{
    //Fog
    public Vector2        initialFogStartEndDistances;
    /// <summary>
    /// In every distance pair, x is the fog start distance and y is the fog end distance.
    /// </summary>
    public Vector2        farFogStartEndDistances;
    /// <summary>
    /// Working copies of the near and far pairs: Fade changes them and FogDistanceLerp reads them.
    /// </summary>
    private Vector2       _currentFogDistancesNear;
    private Vector2       _currentFogDistancesFar;
    public Color          initialFogColor;
    public Color          lockedFogColor;
    public Vector2        lockedCloseFogStartEndDistances;
    public Vector2        lockedFarFogStartEndDistances;
    public float          fogState;
    public AnimationCurve fogStateLerp;

    /// <summary>
    /// x is the fade time in seconds toward the locked settings, and y is the fade time back to the
    /// initial ones.
    /// </summary>
    public Vector2 triggerInOutTime = new Vector2(1f, 2f);

    /// <summary>
    /// Pairs as they were when the current fade began; the cast to Vector3 leaves z at 0, and only
    /// x and y are read.
    /// </summary>
    private Vector3 _curFogNearSnapShot;
    private Vector3 _curFogFarSnapShot;

    private WorldMapCameraController _worldCam;

    private ZoneController[] _zoneControllers;

    private bool _lockedFog;
    private bool _fading;
    private bool _queueLock;
    private bool _queueUnlock;

    private void Start()
    {
        GatherComponentsValues();

        _currentFogDistancesNear = initialFogStartEndDistances;
        _currentFogDistancesFar  = farFogStartEndDistances;

        _curFogNearSnapShot = (Vector3)_currentFogDistancesNear;
        _curFogFarSnapShot  = (Vector3)_currentFogDistancesFar;
    }

    //helper function to call the fade in the update (keeping update clean)
    private void LateUpdate()
    {
        // Runs before Fade, so distances written by a fade step reach RenderSettings on the next
        // LateUpdate.
        FogDistanceLerp();

        if (_lockedFog && _fading)
        {
            Fade(lockedCloseFogStartEndDistances, lockedFarFogStartEndDistances, initialFogColor, lockedFogColor,
                 triggerInOutTime.x, _queueLock);
        }

        if (!_lockedFog && _fading)
        {
            Fade(initialFogStartEndDistances, farFogStartEndDistances, lockedFogColor, initialFogColor,
                 triggerInOutTime.y, _queueUnlock);
        }
    }

    //Fade to a specific color with a set in and out duration
    private void Fade(Vector2 nearDistances, Vector2 farDistances, Color fromCol, Color toCol, float duration, bool queue)
    {
        // fogState counts seconds into the fade; divided by duration it becomes the blend factor,
        // which Color.Lerp and Mathf.Lerp clamp to 0 to 1. Example: duration 2 after 0.5 s gives
        // 0.25, a quarter of the way.
        fogState += UnityEngine.Time.deltaTime;

        RenderSettings.fogColor = Color.Lerp(fromCol, toCol, fogState / duration);

        _currentFogDistancesNear.x = Mathf.Lerp(_curFogNearSnapShot.x, nearDistances.x, fogState / duration);
        _currentFogDistancesNear.y = Mathf.Lerp(_curFogNearSnapShot.y, nearDistances.y, fogState / duration);
        _currentFogDistancesFar.x  = Mathf.Lerp(_curFogFarSnapShot.x, farDistances.x, fogState / duration);
        _currentFogDistancesFar.y  = Mathf.Lerp(_curFogFarSnapShot.y, farDistances.y, fogState / duration);

        if (fogState >= duration)
        {
            _fading  = false;
            fogState = 0;
            queue    = false;

            // Saving the reached pairs makes the next fade start from here.
            _curFogNearSnapShot = (Vector3)_currentFogDistancesNear;
            _curFogFarSnapShot  = (Vector3)_currentFogDistancesFar;
        }
    }

    //Regular old fog distance lerping according to the current zoom
    private void FogDistanceLerp()
    {
        // Example: near (10, 50), far (30, 120) and a curve value of 0.5 give start 20 and end 85.
        RenderSettings.fogStartDistance = Mathf.Lerp(_currentFogDistancesNear.x, _currentFogDistancesFar.x,
                                                     fogStateLerp.Evaluate(_worldCam.zoom));
        RenderSettings.fogEndDistance = Mathf.Lerp(_currentFogDistancesNear.y, _currentFogDistancesFar.y,
                                                   fogStateLerp.Evaluate(_worldCam.zoom));
    }

    //find components that are needed
    private void GatherComponentsValues()
    {
        // The inspector value is replaced by the scene's current fog colour, so initialFogColor
        // always starts as what RenderSettings holds.
        initialFogColor = RenderSettings.fogColor;

        // FogDistanceLerp uses this every frame, so a WorldMapCameraController must be in the
        // scene.
        _worldCam = FindObjectOfType<WorldMapCameraController>();

        _zoneControllers = FindObjectsOfType<ZoneController>();
    }

    //experimental, would evaluate to see if we are in a locked area zone; currently always returns false
    public bool InLocked()
    {
        var worldPos = _worldCam.GetWorldPosition();

        for (int i = 0; i < _zoneControllers.Length; i++)
        {
            ZoneController curZone = _zoneControllers[i];
        }

        return false;
    }
}
