/*
 * Floats a panel over a world-space point and scales it with the world camera's ui scale.
 * LateUpdate moves the panel only when the target or the main camera has moved. Subclasses react
 * to changes through OnMove and OnChangeSize.
 */
using Entitas;
using UnityEngine;

public class WorldUIPanel : UIScreen {

    public RectTransform floatingPanel;
    private float _screenToCanvas;
    private Vector3 _worldPosition;
    private Vector3 _previousCameraPosition;
    private Vector3 _previousScale;
    private bool _worldPositionChanged;

    private float screenToCanvas
    {
        get
        {
            // An unset field is 0, so the ratio is computed on first use and then reused.
            if (_screenToCanvas < 0.0001f)
            {
                _screenToCanvas = (float)Screen.height / GetComponent<RectTransform>().rect.height;
            }
            return _screenToCanvas;
        }
    }

    public void SetWorldPosition(Vector3 worldPosition)
    {
        _worldPosition = worldPosition;
        _worldPositionChanged = true;
    }

    public void SetupZoom(Pool worldPool)
    {
        worldPool.GetGroup(WorldMatcher.CameraScale)
            .AddObserver(this, GroupEventType.OnEntityAdded)
            .OnChange += e =>
            {
                UpdateSize(e.cameraScale.uiScale);
            };

        // The observer only reports later additions, so any existing scale is applied now.
        if (worldPool.hasCameraScale)
        {
            UpdateSize(worldPool.cameraScale.uiScale);
        }
    }
    
    void UpdateSize(float uiScale)
    {
        // The scale is capped at 1, so zooming out shrinks the panel but it never grows. For
        // example, a uiScale of 0.6 gives 0.6 and 1.4 gives 1.
        var s = Vector3.one *  Mathf.Min(1f, uiScale);

        if (_previousScale != s)
        {
            floatingPanel.localScale = s;
            _previousScale = s;
            OnChangeSize();
        }
    }

    private void LateUpdate()
    {
        // Without a main camera there is nothing to project. Otherwise the panel stays put when
        // neither the target nor the camera position has changed.
        if (Camera.main == null
         || (!_worldPositionChanged && _previousCameraPosition == Camera.main.transform.position))
        {
            return;
        }

        floatingPanel.anchoredPosition = (Vector2)Camera.main.WorldToScreenPoint(_worldPosition) / screenToCanvas;

        _previousCameraPosition = Camera.main.transform.position;
        _worldPositionChanged = false;

        OnMove();
    }

    protected virtual void OnMove()
    {
    }

    protected virtual void OnChangeSize()
    {
    }
}
