/*
 * Turns Unity pointer events into node-button presses and clicks, camera drags, pinch and wheel
 * zooms, and double-tap zooms. OnPointerDown raycasts for a WorldNodeButton and records it for the
 * mouse or per finger id. OnPointerUp clicks that button only if the release hits the same one,
 * and both handlers feed the tap timers used for double taps. Update pinches while more than one
 * finger is tracked; otherwise it moves the camera during a drag and releases held buttons once
 * the pointer travels past dragThreshold. Every action first checks interactable, which reads
 * animation, camera focus and slider state from the world pool.
 */
using System.Collections.Generic;
using System.Linq;

using Entitas;

using UnityEngine;
using UnityEngine.EventSystems;

public class WorldMapInputController : UIScreen, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler, IScrollHandler
{
  public float tapThreshold = 0.2f;

  public float doubleTapThreshold = 0.5f;

  /// <summary>
  /// Pointer travel, as a fraction of screen height, beyond which a drag stops being a tap; 0.05 of
  /// a 1080-pixel-high screen is 54 pixels.
  /// </summary>
  public float dragThreshold = 0.05f;

  public float doubleTapMaxDistance = 0.1f;

  /// <summary>
  /// A double tap zooms to 1 when the camera zoom is at or below this value, and back to 0 when it
  /// is above.
  /// </summary>
  public float zoomThreshold = 0.5f;

  public float zoomSpeed = 0.2f;

  private const string CAMERACONTROLLER_TAG = "CameraController";
  /// <summary>
  /// OnScroll divides the wheel delta by this, so a delta of 1 becomes a zoom amount of -0.025.
  /// </summary>
  private const float MOUSEWHEEL_ZOOM_MULTIPLIER = -40f;

  private WorldMapCameraController _cameraController;

  private WorldNodeButton _activeObjectUnderMouse;
  /// <summary>
  /// Maps finger id to the button it pressed, or null if it hit none or input was blocked; Update
  /// pinches whenever this holds more than one entry.
  /// </summary>
  private readonly Dictionary<int, WorldNodeButton> _activeTouches = new Dictionary<int, WorldNodeButton>();

  private bool _dragging;
  private Vector3 _startDragPosition;

  private bool _noPointerMovement;

  /// <summary>
  /// -1 means no pinch is running, so the first pinch frame only records a baseline distance.
  /// </summary>
  private float _previousPinchDelta = -1f;

  private Pool _worldPool;

  private float _lastTapDown = float.MinValue;
  private float _lastTapTime = float.MinValue;
  private Vector3 _lastTapScreenPosition;

  private bool interactable
  {
    get
    {
      // Input is allowed only when no animation flow runs, no camera focus blocks input and
      // neither slider animates; a missing component does not block.
      return !_worldPool.isAnimationFlowRunning &&
      (!_worldPool.hasCameraFocus || _worldPool.cameraFocus.options == null || !_worldPool.cameraFocus.options.blockInput) &&
      (!_worldPool.hasSlider || !_worldPool.slider.controller.IsAnimating) &&
      (!_worldPool.hasMissionSlider || !_worldPool.missionSlider.controller.isAnimating);
    }
  }

  private void Awake()
  {
    _worldPool = Pools.world;

    GameObject cameraController = GameObject.FindGameObjectWithTag(CAMERACONTROLLER_TAG);
    if ((cameraController != null))
    {
      _cameraController = cameraController.GetComponent<WorldMapCameraController>();
    }
  }

  public void OnPointerDown(PointerEventData eventData)
  {
    _noPointerMovement = true;

    if (Pools.world.hasWorldPointerLink && interactable)
    {
      Pools.world.worldPointerLink.instance.TriggerWorldMapInteraction();
    }
    WorldNodeButton clickedOn = GetComponentAtPosition<WorldNodeButton>(eventData.position);

    if (Input.mousePresent)
    {
      if (interactable && clickedOn)
      {
        clickedOn.OnButtonDown();
      }
      // Stored even for a blocked press, so that OnPointerUp still sends OnButtonUp and clears it.
      _activeObjectUnderMouse = clickedOn;
      ProcessMapTapStart(Time.time);
    }
    else
    {
      foreach (Touch touch in Input.touches.Where(t => t.phase == TouchPhase.Began).ToArray())
      {
        if (!_activeTouches.ContainsKey(touch.fingerId))
        {
          if (interactable)
          {
            if (clickedOn)
            {
              clickedOn.OnButtonDown();
            }
            _activeTouches.Add(touch.fingerId, clickedOn);
          }
          else
          {
            // Blocked fingers are tracked with no button, so they still count towards a pinch and
            // are removed on release.
            _activeTouches.Add(touch.fingerId, null);
          }
        }
        ProcessMapTapStart(Time.time);
      }
    }
  }

  public void OnPointerUp(PointerEventData eventData)
  {
    WorldNodeButton clickedOn = GetComponentAtPosition<WorldNodeButton>(eventData.position);

    if (Input.mousePresent)
    {
      if (_activeObjectUnderMouse)
      {
        _activeObjectUnderMouse.OnButtonUp();
        if (interactable)
        {
          // The click fires only when the release raycast hits the same button as the press.
          if (_activeObjectUnderMouse == clickedOn)
          {
            clickedOn.OnClick();
            CloseMissionSliderAndWorldMapPopups(clickedOn);
          }
        }
        _activeObjectUnderMouse = null;
      }

      ProcessMapTap(eventData.position, Time.time, clickedOn == null);
    }
    else
    {
      foreach (Touch touch in Input.touches.Where(t => (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) && _activeTouches.ContainsKey(t.fingerId)).ToArray())
      {
        WorldNodeButton targetButton = _activeTouches[touch.fingerId];
        _activeTouches.Remove(touch.fingerId);

        // When several fingers hold the same button, it is released only after the last of them
        // lifts.
        if (targetButton && _activeTouches.All(kv => kv.Value != targetButton))
        {
          targetButton.OnButtonUp();
          if (interactable)
          {

            if (touch.phase == TouchPhase.Ended && targetButton == clickedOn)
            {
              clickedOn.OnClick();
              CloseMissionSliderAndWorldMapPopups(clickedOn);
            }
          }
        }

        ProcessMapTap(eventData.position, Time.time, clickedOn == null);
      }
    }
  }

  /// <summary>
  /// Casts a ray from the map camera through the screen point and returns T from the hit collider,
  /// or null when nothing is hit or the collider has no T.
  /// </summary>
  private T GetComponentAtPosition<T>(Vector3 screenPosition) where T : UnityEngine.Component
  {
    RaycastHit hit;
    Ray ray = _cameraController.camera.ScreenPointToRay(screenPosition);

    if (Physics.Raycast(ray, out hit) && hit.collider != null)
    {
      return hit.collider.GetComponent<T>();
    }

    return default(T);
  }

  private void SetDraggingState(bool dragging)
  {
    if (_dragging == dragging)
    {
      return;
    }

    if (_cameraController)
    {
      if (dragging)
      {
        if (interactable)
        {
          _cameraController.StartDragging(Input.mousePosition);
        }
      }
      else
      {
        _cameraController.EndDragging();
      }
    }

    _dragging = dragging;
  }

  /// <summary>
  /// Lets go of pressed buttons without clicking them once a press turns into a drag; finger ids
  /// stay tracked with a null button, so pinch and release handling still see them.
  /// </summary>
  private void ReleaseActiveButtons()
  {
    foreach (int touchFingerId in _activeTouches.Keys.ToArray())
    {
      if (_activeTouches.ContainsKey(touchFingerId) && _activeTouches[touchFingerId] != null)
      {
        _activeTouches[touchFingerId].OnButtonUp();
        _activeTouches[touchFingerId] = null;
      }
    }

    if (_activeObjectUnderMouse != null)
    {
      _activeObjectUnderMouse.OnButtonUp();
      _activeObjectUnderMouse = null;
    }
  }

  public void CloseMissionSliderAndWorldMapPopups(WorldNodeButton button)
  {
    // Nothing is closed while either slider animates; otherwise a slider-out action entity is
    // created and timer node popups are collapsed.
    if ((!_worldPool.hasSlider || !_worldPool.slider.controller.IsAnimating) && (!_worldPool.hasMissionSlider || !_worldPool.missionSlider.controller.isAnimating))
    {
      Pools.world.CreateEntity().AddSliderAction(0, false, null);

      Entity[] uiScreens = Pools.meta.GetEntities(MetaMatcher.UIScreen);
      foreach (Entity eScreen in uiScreens)
      {
        if (eScreen.uIScreenConfiguration.path == UIScreen.TimerNodePopup)
        {
          TimerNodePopup tnPopup = (TimerNodePopup)eScreen.uIScreen.instance;
          if (button == null || !tnPopup.IsDependingOnButton(button))
          {
            tnPopup.Expanded = false;
          }
        }
      }
    }
  }

  #region drag n drop
  public void OnBeginDrag(PointerEventData eventData)
  {
    SetDraggingState(true);
    _startDragPosition = eventData.position;
  }

  public void OnDrag(PointerEventData eventData)
  {
  }

  public void OnEndDrag(PointerEventData eventData)
  {
    SetDraggingState(false);
  }
  #endregion

  #region pinching and scrolling
  private void ProcessPinching()
  {
    if (Input.touches.Length < 2 || _activeTouches.Count < 2 || !interactable)
    {
      return;
    }

    // int.MinValue cancels any pending double tap, because no later tap can fall within
    // doubleTapThreshold of it.
    _lastTapTime = int.MinValue;

    Touch touch0 = Input.touches.FirstOrDefault(t => t.fingerId == _activeTouches.ElementAt(0).Key);
    Touch touch1 = Input.touches.FirstOrDefault(t => t.fingerId == _activeTouches.ElementAt(1).Key);

    // Example: fingers 540 and then 648 pixels apart on a 1080-pixel-high screen give 0.5 and then
    // 0.6, so Zoom receives -0.1; spreading the fingers gives negative amounts.
    float delta = (touch1.position - touch0.position).magnitude / Screen.height;
    if (_previousPinchDelta == -1f)
    {
      _cameraController.zooming = true;
    }
    else
    {
      _cameraController.Zoom(GetMidPoint(touch0.position, touch1.position), _previousPinchDelta - delta);
    }

    _previousPinchDelta = delta;
  }

  private void ProcessMapTapStart(float time)
  {
    // A blocked press leaves _lastTapDown at float.MinValue, so its release can never count as a
    // tap.
    if (!interactable)
    {
      return;
    }

    _lastTapDown = time;
  }

  private void ProcessMapTap(Vector3 screenPosition, float time, bool closeMissionSliderAndWorldMapPopups)
  {
    float timeSinceTapDown = time - _lastTapDown;

    if (_noPointerMovement && interactable && timeSinceTapDown < tapThreshold)
    {
      if (closeMissionSliderAndWorldMapPopups)
      {
        CloseMissionSliderAndWorldMapPopups(null);
      }

      // Example: taps at 10.0 s and 10.4 s are 0.4 s apart, within the 0.5 s default, so the
      // second one can trigger a zoom.
      if (time - _lastTapTime <= doubleTapThreshold)
      {
        if ((_lastTapScreenPosition - screenPosition).magnitude / Screen.height < doubleTapMaxDistance)
        {
          if (_cameraController.zoom <= zoomThreshold)
          {
            _cameraController.ZoomCameraTo(screenPosition, 1f, zoomSpeed);
          }
          else
          {
            _cameraController.ZoomCameraTo(screenPosition, 0f, zoomSpeed);
          }
          _lastTapTime = float.MinValue;
          _lastTapDown = float.MinValue;
          return;
        }
      }

      _lastTapTime = time;
      _lastTapScreenPosition = screenPosition;
    }

    // Every release uses up the press, so a second finger ending in the same frame cannot count as
    // another tap.
    _lastTapDown = float.MinValue;
  }
  #endregion

  private void Update()
  {
    if (_activeTouches.Count > 1)
    {
      SetDraggingState(false);
      ProcessPinching();
    }
    else
    {
      _previousPinchDelta = -1f;

      if (_cameraController)
      {
        _cameraController.zooming = false;
      }

      if (_dragging)
      {
        if (_noPointerMovement)
        {
          // Example: a pointer 60 pixels from the drag start on a 1080-pixel-high screen is 0.056
          // of the height, above 0.05, so held buttons are released.
          if ((Input.mousePosition - _startDragPosition).magnitude / Screen.height > dragThreshold)
          {
            _noPointerMovement = false;
            ReleaseActiveButtons();
          }
        }

        if (_cameraController)
        {
          _cameraController.DragTo(Input.mousePosition);
        }
      }
    }
  }

  #region scroll or click
  public void OnScroll(PointerEventData eventData)
  {
    SetDraggingState(false);

    if (interactable)
    {
      _cameraController.Zoom(eventData.position, eventData.scrollDelta.y / MOUSEWHEEL_ZOOM_MULTIPLIER);
    }
    _lastTapTime = int.MinValue;
  }
  #endregion

  public static Vector3 GetMidPoint(Vector3 from, Vector3 to)
  {
    return from + ((to - from) / 2.0f);
  }
}
