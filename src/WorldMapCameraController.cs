/*
 * Keeps a world-map camera rig on a slanted strip of the z/y plane. Normalized x and y map to a
 * point between left/right and bottom/top, and zoom maps to camera distance and field of view.
 * Input calls StartDragging, DragTo, EndDragging and Zoom, and Update then applies drag deltas,
 * friction-damped inertia and spring-back from overscroll or over-zoom. Camera-focus entities from
 * the Entitas world start translation and zoom coroutines, and while any run, _animationRefCounter
 * suspends the manual motion; PerformZoom publishes zoom and scale back to the world.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

[ExecuteInEditMode]
public class WorldMapCameraController : MonoBehaviour
{
	public const float DEFAULT_PAN_TIME = 0.5f;

	[HideInInspector]
	public bool _dragging;

	[HideInInspector]
	public bool _applyingVelocity;

	//Editor

	public Camera camera;
	public float left = -10.0f;
	public float right = 10.0f;
	/// <summary>
	/// The x component of top and bottom becomes world z and the y component world y, as
	/// PerformTranslation and GetWorldPosition show; y moves linearly from bottom to top.
	/// </summary>
	public Vector2 top = new Vector2(100.0f, 5.0f);
	public Vector2 bottom = new Vector2(-10.0f, -5.0f);
	public float minZoom = 40.0f;
	public float maxZoom = 120.0f;
	/// <summary>
	/// minZoomFoV applies at zoom 0 and maxZoomFoV at zoom 1, interpolated from zoom clamped to
	/// 0..1.
	/// </summary>
	public float minZoomFoV = 30.0f;
	public float maxZoomFoV = 20.0f;
	public float zoomSpeed = 7.0f;
	public float friction = 3.0f;
	public float bounceSpeed = 30.0f;
	public float minDragElasticity = 1.0f;
	public float maxDragElasticity = 1.0f;
	public float zoomOutElasticity = 15.0f;
	public float zoomInElasticity = 3.0f;

	/// <summary>
	/// World units, turned into fractions of each axis by SetupClampAreas and then scaled by zoom,
	/// so the margin is 0 at zoom 0.
	/// </summary>
	public float maxZoomPadding = 20.0f;
	
	public float closeUpMultiplier = 0.25f;

	/// <summary>
	/// x, y and zoom can leave 0..1 while overscrolled or over-zoomed; Range only limits the
	/// inspector slider.
	/// </summary>
	[Range(0, 1)]
	public float x;
	[Range(0, 1)]
	public float y;
	[Range(0, 1)]
	public float zoom;

	private float maxVelocity = 3.0f;

	private float _relativeXPadding;
	private float _relativeYPadding;

	private float _minRubberSpeedX;
	private float _maxRubberSpeedX;
	private float _minRubberSpeedY;
	private float _maxRubberSpeedY;
	private float _rubberSpeedZoomOut;
	private float _rubberSpeedZoomIn;

	private float _minimumFrustumHeight;

	/// <summary>
	/// Counts the camera coroutines still running; callers reset it to 0 after StopAllCoroutines,
	/// because a stopped coroutine never reaches its decrement.
	/// </summary>
	private int _animationRefCounter = 0;

	private Vector3 _lastScreenPosition;
	private Vector3 _newScreenPosition;

	private float _time;
	private Vector2 _velocity;

	/// <summary>
	/// Nonzero while a close-up focus is active, which stops Update from springing the below-zero
	/// close-up zoom back to 0.
	/// </summary>
	private float _closeUp = 0;
	
	/// <summary>
	/// X-Axis vector from left to right
	/// </summary>
	public Vector2 xAxis { get; private set; }
	/// <summary>
	/// Y-Axis vector from bottom to top
	/// </summary>
	public Vector2 yAxis { get; private set; }

	[HideInInspector]
	public bool zooming;

	public bool isAnimating { get { return _animationRefCounter > 0; } }

	private Vector3 _levelNodeScale;

	private void Awake()
	{
		SetupAxes();
		SetupClampAreas();

		// Speeds scale inversely with axis length, e.g. elasticity 1 over the default 20-unit x
		// axis gives 100 / 20 = 5.
		_minRubberSpeedX = minDragElasticity * 1e2f / xAxis.magnitude;
		_maxRubberSpeedX = maxDragElasticity * 1e2f / xAxis.magnitude;

		_minRubberSpeedY = minDragElasticity * 1e2f / yAxis.magnitude;
		_maxRubberSpeedY = maxDragElasticity * 1e2f / yAxis.magnitude;

		// Default values give 15 * 10 / (120 - 40) = 1.875.
		_rubberSpeedZoomOut = zoomOutElasticity * 1e1f / (maxZoom - minZoom);
		_rubberSpeedZoomIn = zoomInElasticity * 1e1f / (maxZoom - minZoom);

		// Frustum height at zoom 0, the reference that makes PerformZoom's scale 1 there; defaults
		// give 2 * 40 * tan(15°) ≈ 21.4.
		_minimumFrustumHeight = 2 * minZoom * Mathf.Tan(minZoomFoV * 0.5f * Mathf.Deg2Rad);
	}

	private void Start()
	{
		var world = Pools.world;

		// Registers itself, applies any focus already present, then subscribes to later additions,
		// so an existing focus is not missed.
		world.ReplaceCameraController(this);
		if (world.hasCameraFocus)
		{
			SetCameraFocus(world.cameraFocusEntity);
		}

		world
			.GetGroup(WorldMatcher.CameraFocus)
			.AddObserver(this, GroupEventType.OnEntityAdded)
			.OnChange += SetCameraFocus;
	}

	private void SetCameraFocus(Entity e)
	{
		Vector2 viewportOffset = e.cameraFocus.options == null ? Vector2.zero : e.cameraFocus.options.offset;
		_closeUp = e.cameraFocus.options != null ? e.cameraFocus.options.closeUp : 0;
		// A close-up overrides the requested zoom with a negative one, e.g. closeUp 1 and
		// multiplier 0.25 give -0.25, a distance of 40 - 80 * 0.25 = 20 with the FoV held at
		// minZoomFoV.
		float zoom = _closeUp != 0 ? -closeUpMultiplier * _closeUp : e.cameraFocus.zoom;

		Action onFinish = null;

		CameraFocusOptions focusOptions = e.cameraFocus.options;
		LevelNodeButton levelNodeButton = null;
		TimerNodeButton timerNodeButton = null;
		var source = GameSessionSourceEvent.Unknown;
		if (focusOptions != null)
		{
			if (focusOptions.showLevelInfoPopup && (e.cameraFocus.worldNodeButton) is LevelNodeButton)
			{
				levelNodeButton = e.cameraFocus.worldNodeButton as LevelNodeButton;
				source = focusOptions.gameSessionSourceEvent;
			}
			
			if (focusOptions.showTimerNodePopup && (e.cameraFocus.worldNodeButton) is TimerNodeButton)
			{
				timerNodeButton = e.cameraFocus.worldNodeButton as TimerNodeButton;
			}
		}
		
		// Opens a popup only when the options asked for it and the focused button has the matching
		// type.
		onFinish = () =>
		{
			if (levelNodeButton != null)
			{
				levelNodeButton.OpenLevelInfoPopup(source);
			}
			if (timerNodeButton != null)
			{
				timerNodeButton.ExpandPopup();
			}
		};

		MoveCameraTo(e.cameraFocus.worldNodeButton.focusAnchor.position, viewportOffset, zoom, e.cameraFocus.focusTime, onFinish);
	}

	private void Update()
	{
		// Dragging also runs while zooming, but inertia and zoom spring-back only when no drag,
		// zoom or animation is active.
		if (!isAnimating)
		{
			PerformDragging();
			_applyingVelocity = false;
		}

		if (!zooming && !_dragging && !isAnimating)
		{
			ApplyVelocity(Time.deltaTime);
			_applyingVelocity = true;
		}

		if (!zooming && !isAnimating && _closeUp == 0)
		{
			LerpZoom(Time.deltaTime);
			_applyingVelocity = false;
		}
	}

	/// <summary>
	/// Both positions start equal, so PerformDragging does nothing until DragTo supplies a new
	/// point; velocity and the timestamp restart.
	/// </summary>
	public void StartDragging(Vector3 screenPosition)
	{
		_lastScreenPosition = screenPosition;
		_newScreenPosition = screenPosition;
		_time = Time.time;
		_velocity = Vector2.zero;
		_dragging = true;
	}

	public void DragTo(Vector3 screenPosition)
	{
		if (_dragging)
		{
			_newScreenPosition = screenPosition;
		}
	}

	public void EndDragging()
	{
		_dragging = false;
	}

	/// <summary>
	/// Keeps the world point under the anchor fixed: it records that point, zooms with
	/// rubber-banding, projects the point back to screen and drags it to the anchor without
	/// touching the inertia velocity.
	/// </summary>
	public void Zoom(Vector3 zoomAnchor, float delta)
	{
		_newScreenPosition = zoomAnchor;
		var oldWorldPos = CameraControllerHelper.ScreenToWorldPoint(this, zoomAnchor);

		zoom += delta * zoomSpeed;
		PerformZoom(true);

		_lastScreenPosition = CameraControllerHelper.WorldToScreenPoint(this, oldWorldPos);
		PerformDragging(false);
	}

	/// <summary>
	/// Stops any running animation and runs translation and zoom side by side for the same
	/// duration, so the counter goes to 2 and back to 0.
	/// </summary>
	public void MoveCameraTo(Vector3 toWorldPosition, Vector2 viewportOffset, float zoom, float time, Action onFinish)
	{
		StopAllCoroutines();
		_animationRefCounter = 0;
		StartCoroutine(TranslateCameraCoroutine(toWorldPosition, viewportOffset, zoom, time, onFinish));
		StartCoroutine(ZoomCameraCoroutine(zoom, time));
	}

	public void ZoomCameraTo(Vector3 zoomAnchor, float zoom, float time)
	{
		StopAllCoroutines();
		_animationRefCounter = 0;
		StartCoroutine(ZoomCameraCoroutine(zoom, time, zoomAnchor));
	}

	public IEnumerator TranslateCameraCoroutine(Vector3 toWorldPosition, Vector2 viewportOffset, float zoom, float time, Action onFinish)
	{
		_animationRefCounter++;

		float t = 0;

		// The target is solved for the final zoom, because the view seen at the end depends on it.
		Vector2 toCameraCoordinates = WorldPosToCameraCoordinates(toWorldPosition, viewportOffset, zoom);

		float fromX = x;
		float fromY = y;
		float toX = toCameraCoordinates.x;
		float toY = toCameraCoordinates.y;

		// Within 0.03 of both axes the move is cut to 0.1 seconds.
		if (Math.Abs(fromX - toX) < CLOSE_POSITION_THRESHOLD && Math.Abs(fromY - toY) < CLOSE_POSITION_THRESHOLD)
		{
			time = QUICK_DURATION;
		}

		// A time of zero or less skips the loop and snaps straight to the target; Clamp01 keeps
		// the last frame from overshooting.
		while (t < time)
		{
			t += Time.deltaTime;

			float relativeTime = Mathf.Clamp01(t/time);

			x = Mathf.Lerp(fromX, toX, relativeTime);
			y = Mathf.Lerp(fromY, toY, relativeTime);
			PerformTranslation();

			yield return null;
		}

		x = toX;
		y = toY;
		PerformTranslation();

		_animationRefCounter--;

		// Runs only when the coroutine completes; a later MoveCameraTo stops it first, so its
		// callback is dropped.
		if (onFinish != null)
		{
			onFinish();
		}
	}

	/// <summary>
	/// Inverts PerformTranslation: finds the normalized x and y whose rig position puts worldPos on
	/// the view ray through viewportOffset at the given zoom.
	/// </summary>
	private Vector2 WorldPosToCameraCoordinates(Vector3 worldPos, Vector2 viewportOffset, float zoom)
	{
		float distance = minZoom + (maxZoom - minZoom) * zoom;
		float fieldOfView = minZoomFoV + (maxZoomFoV - minZoomFoV) * Mathf.Clamp01(zoom);

		//assume that camera.localPosition = (0, 0, -distance) and transform.position = (0, 0, 0)
		float verticalFieldOfView = camera.fieldOfView * Mathf.Deg2Rad;
		float tanMinZoom = Mathf.Tan(verticalFieldOfView * 0.5f);
		float tanMinZoomHorizontal = Mathf.Atan(tanMinZoom * camera.aspect) * 2 * Mathf.Rad2Deg;

		// Tilts the rig's view direction by viewportOffset.y times the target FoV and turns it by
		// viewportOffset.x times the current horizontal FoV in degrees.
		Vector3 cameraDirection = Quaternion.Euler(new Vector3(transform.localEulerAngles.x - viewportOffset.y * fieldOfView, viewportOffset.x * tanMinZoomHorizontal, 0)) * -Vector3.forward;
		Vector3 transformDirection = Quaternion.Euler(transform.localEulerAngles) * -Vector3.forward;

		// Solves, in the z/y plane, for the fraction along bottom-to-top at which the camera, set
		// back by distance along the rig axis, sees worldPos along cameraDirection.
		float yPlane = (cameraDirection.y * (bottom.x + distance * transformDirection.z - worldPos.z) + cameraDirection.z * (worldPos.y - bottom.y - distance * transformDirection.y)) /
			(cameraDirection.z * (top.y - bottom.y) - cameraDirection.y * (top.x - bottom.x));

		float xWall0 = bottom.y + (top.y - bottom.y) * yPlane + distance * transformDirection.y;
		// Uses the height gap between that camera and worldPos, carried along the ray's x slope,
		// to get the horizontal fraction of left-to-right.
		float xPlane = ((xWall0 - worldPos.y) * cameraDirection.x / cameraDirection.y + worldPos.x - left - distance * transformDirection.x) / (right - left);

		return new Vector2(xPlane, yPlane);
	}

	public IEnumerator ZoomCameraCoroutine(float toZoom, float time)
	{
		_animationRefCounter++;

		float t = 0;

		float fromZoom = zoom;

		if (Math.Abs(fromZoom - toZoom) < CLOSE_ZOOM_THRESHOLD)
		{
			time = QUICK_DURATION;
		}

		while (t < time)
		{
			t += Time.deltaTime;

			float relativeTime = Mathf.Clamp01(t/time);

			zoom = Mathf.Lerp(fromZoom, toZoom, relativeTime);
			PerformZoom(false);

			yield return null;
		}

		zoom = toZoom;
		PerformZoom(false);

		_animationRefCounter--;
	}

	/// <summary>
	/// Like Zoom but animated: each frame re-anchors so the point under zoomAnchor stays put, and
	/// it has no quick-duration shortcut.
	/// </summary>
	public IEnumerator ZoomCameraCoroutine(float toZoom, float time, Vector3 zoomAnchor)
	{
		_animationRefCounter++;

		float t = 0;

		float fromZoom = zoom;

		while (t < time)
		{
			t += Time.deltaTime;

			float relativeTime = Mathf.Clamp01(t/time);

			_newScreenPosition = zoomAnchor;
			Vector3 oldWorldPos = CameraControllerHelper.ScreenToWorldPoint(this, zoomAnchor);

			zoom = Mathf.Lerp(fromZoom, toZoom, relativeTime);
			PerformZoom(false);

			_lastScreenPosition = CameraControllerHelper.WorldToScreenPoint(this, oldWorldPos);
			PerformDragging(false);

			yield return null;
		}

		zoom = toZoom;
		PerformZoom(false);

		_animationRefCounter--;
	}

	/// <summary>
	/// Casts rays through the old and new screen points, intersects each with the slanted
	/// bottom-to-top line and then with the left-to-right line at that height; because the axes are
	/// full spans, the parameters are already normalized coordinates.
	/// </summary>
	private void PerformDragging(bool setVelocity = true)
	{
		if (_lastScreenPosition == _newScreenPosition)
		{
			return;
		}

		var oldRay = camera.ScreenPointToRay(_lastScreenPosition);
		var oldRayOrigin = new Vector2(oldRay.origin.z, oldRay.origin.y);
		var oldDirection = new Vector2(oldRay.direction.z, oldRay.direction.y);
		var oldParamRightY = CameraControllerHelper.CalculateFirstIntersectionParameter(bottom, yAxis, oldRayOrigin, oldDirection);
		var oldIntersectionRightY = bottom + oldParamRightY * yAxis;

		var leftOldStart = new Vector2(left, oldIntersectionRightY.y);
		float oldParamT = CameraControllerHelper.CalculateFirstIntersectionParameter(leftOldStart, xAxis, oldRay.origin, oldRay.direction);

		var newRay = camera.ScreenPointToRay(_newScreenPosition);
		var newRayOrigin = new Vector2(newRay.origin.z, newRay.origin.y);
		var newDirection = new Vector2(newRay.direction.z, newRay.direction.y);
		var newParamRightY = CameraControllerHelper.CalculateFirstIntersectionParameter(bottom, yAxis, newRayOrigin, newDirection);
		var newIntersectionRightY = bottom + newParamRightY * yAxis;

		var leftNewStart = new Vector2(left, newIntersectionRightY.y);
		float newParamT = CameraControllerHelper.CalculateFirstIntersectionParameter(leftNewStart, xAxis, newRay.origin, newRay.direction);

		// Old minus new moves the camera so the grabbed world point follows the pointer.
		float dx = oldParamT - newParamT;
		float dy = oldParamRightY - newParamRightY;

		float dt = Time.time - _time;
		_time = Time.time;

		if (setVelocity)
		{
			// Velocity is in normalized units per second since the previous drag step, and feeds
			// the inertia in ApplyVelocity.
			_velocity = new Vector2(dx, dy) / dt;
		}

		_lastScreenPosition = _newScreenPosition;

		x += dx;
		y += dy;
		PerformTranslation();
	}

	/// <summary>
	/// Out of bounds, the spring-back wins and velocity is dropped; otherwise the camera glides at
	/// up to 3 units per second, decaying by (1 / friction)^(10 * deltaTime), e.g. friction 3 over
	/// 0.1 s leaves a third.
	/// </summary>
	private void ApplyVelocity(float deltaTime)
	{
		if (!TryLerpToBounds(deltaTime) && _velocity.magnitude > 0.001f)
		{
			if (_velocity.magnitude > maxVelocity)
			{
				_velocity = _velocity.normalized * maxVelocity;
			}

			x += _velocity.x * deltaTime;
			y += _velocity.y * deltaTime;

			if (friction != 0.0f)
			{
				_velocity *= Mathf.Pow(1.0f / friction, deltaTime * 10.0f);
			}
		}
		else
		{
			_velocity = Vector2.zero;
		}

		PerformTranslation();
	}

	/// <summary>
	/// Allowed range is [padding, 1 - padding], with padding growing with zoom; e.g. default y
	/// padding 20 / 110.45 ≈ 0.18 gives [0.09, 0.91] at zoom 0.5. Each frame covers bounceSpeed *
	/// deltaTime of the gap, capped at all of it.
	/// </summary>
	private bool TryLerpToBounds(float deltaTime)
	{
		float paddingLeftRight = Mathf.Lerp(0, _relativeXPadding, zoom);
		float paddingTopBottom = Mathf.Lerp(0, _relativeYPadding, zoom);

		bool lerping = false;

		if (x < paddingLeftRight)
		{
			x = Mathf.Lerp(x, paddingLeftRight, bounceSpeed * deltaTime);
			lerping = true;
		}

		if (x > 1.0f - paddingLeftRight)
		{
			x = 1.0f + Mathf.Lerp(x - 1.0f, -paddingLeftRight, bounceSpeed * deltaTime);
			lerping = true;
		}

		if (y < paddingTopBottom)
		{
			y = Mathf.Lerp(y, paddingTopBottom, bounceSpeed * deltaTime);
			lerping = true;
		}

		if (y > 1.0f - paddingTopBottom)
		{
			y = 1.0f + Mathf.Lerp(y - 1.0f, -paddingTopBottom, bounceSpeed * deltaTime);
			lerping = true;
		}

		return lerping;
	}

	/// <summary>
	/// Only reads x and y; the rig position comes from GetRubberValue with the padded bounds and an
	/// axis-scaled speed that rises with zoom.
	/// </summary>
	private void PerformTranslation()
	{
		float paddingXCurrent = Mathf.Lerp(0, _relativeXPadding, zoom);
		float paddingYCurrent = Mathf.Lerp(0, _relativeYPadding, zoom);

		float rubberSpeedX = Mathf.Lerp(_minRubberSpeedX, _maxRubberSpeedX, zoom);
		float rubberSpeedY = Mathf.Lerp(_minRubberSpeedY, _maxRubberSpeedY, zoom);

		float xChange = CameraControllerHelper.GetRubberValue(x, rubberSpeedX, paddingXCurrent, 1.0f - paddingXCurrent);
		float yChange = CameraControllerHelper.GetRubberValue(y, rubberSpeedY, paddingYCurrent, 1.0f - paddingYCurrent);

		Vector2 position = bottom + (top - bottom) * yChange + new Vector2(0, 0);

		// Normalized x maps to world x, and the z/y pair maps to world z and y.
		transform.position = new Vector3(left + (right - left) * xChange, position.y, position.x);

	}

	/// <summary>
	/// At default values, zoom 0.5 gives distance 80, FoV 25 and frustum height ≈ 35.5, so scale ≈
	/// 21.4 / 35.5 ≈ 0.60.
	/// </summary>
	private void PerformZoom(bool useRubberband)
	{
		// Below 0.5 the zoom-in rubber speed applies, otherwise the zoom-out speed.
		float clampedZoom = useRubberband ? CameraControllerHelper.GetRubberValue01(zoom, (zoom < 0.5 ? _rubberSpeedZoomIn : _rubberSpeedZoomOut)) : zoom;
		
		float distance = minZoom + (maxZoom - minZoom) * clampedZoom;

		camera.transform.localPosition = -new Vector3(0, 0, distance);
		camera.fieldOfView = minZoomFoV + (maxZoomFoV - minZoomFoV) * Mathf.Clamp01(clampedZoom);

		float verticalFieldOfView = camera.fieldOfView * Mathf.Deg2Rad;
		float mappedFrustumHeight = 2 * distance * Mathf.Tan(verticalFieldOfView * 0.5f);
		float scale = _minimumFrustumHeight / mappedFrustumHeight;
		// Runs in edit mode too, so the world is touched only in play mode.
		if (Application.isPlaying)
		{
			zooming = true;
			Pools.world.ReplaceCameraScale(clampedZoom, scale);
		}
	}

	/// <summary>
	/// Springs zoom back toward 0 or 1 the same way TryLerpToBounds does for position.
	/// </summary>
	private void LerpZoom(float deltaTime)
	{
		if (zoom < 0)
		{
			zoom = Mathf.Lerp(zoom, 0, bounceSpeed * deltaTime);
			PerformZoom(true);
		}
		else if (zoom > 1)
		{
			zoom = 1.0f + Mathf.Lerp(zoom - 1.0f, 0, bounceSpeed * deltaTime);
			PerformZoom(true);
		}
	}

	/// <summary>
	/// Axes are full spans, not unit vectors, which the normalized coordinates rely on.
	/// </summary>
	private void SetupAxes()
	{
		xAxis = new Vector2(right - left, 0);
		yAxis = top - bottom;
	}

	private void SetupClampAreas()
	{
		_relativeXPadding = maxZoomPadding / xAxis.magnitude;
		_relativeYPadding = maxZoomPadding / yAxis.magnitude;
	}

	private const float CLOSE_POSITION_THRESHOLD = 3e-2f;
	private const float CLOSE_ZOOM_THRESHOLD = 1e-2f;
	private const float QUICK_DURATION = 0.1f;

	/// <summary>
	/// Raw mapping of x and y to world space, without the rubber-banding that PerformTranslation
	/// applies.
	/// </summary>
	public Vector3 GetWorldPosition()
	{
		Vector2 position = bottom + (top - bottom) * y;
		return new Vector3(left + (right - left) * x, position.y, position.x);
	}
}
