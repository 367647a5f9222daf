/*
 * Shifts a soul view up or down by a fixed amount in step with a camera move, using the camera's
 * ease and its distance-based duration so the two motions take the same time.
 */
using DG.Tweening;
using UnityEngine;

public class MoveHoveringSoulWithCameraAnimation : TweenAnimation
{
    private float _relativeYPosition;
    private Vector3 _newCameraPosition;

    public MoveHoveringSoulWithCameraAnimation(GameObject soulObject, float relativeYPosition,
        Vector3 newCameraPosition) : base(AnimationPhase.MoveActiveArea)
    {
        view = soulObject;
        _relativeYPosition = relativeYPosition;
        _newCameraPosition = newCameraPosition;
    }

    public float relativeYPosition
    {
        get { return _relativeYPosition; }
    }

    protected override Tween CreateTweenerImpl()
    {
        var startPosition = view.transform.position;
        // The duration comes from the distance between the current camera and the camera position
        // for the new target with the pool's transform offset, so how far the soul itself travels
        // has no effect on it.
        var distanceBetweenPositions = Vector2.Distance(Camera.main.transform.position, CameraPosition.GetCameraTransformPosition(_newCameraPosition, Pools.core.cameraTransformOffset.value));
        var animDuration = distanceBetweenPositions*AnimationDurations.instance.cameraMovementFactor;
        return view.transform.DOMove(
            new Vector3(startPosition.x, startPosition.y + _relativeYPosition, startPosition.z),
            animDuration).SetEase(CameraAnimation.CameraEase);
    }
}
