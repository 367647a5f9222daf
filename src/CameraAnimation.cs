/*
 * Moves the main camera to a target position with a sine-eased tween whose length grows with
 * distance. When the tween starts, piece views inside the pool's active area are activated. When
 * it completes, each view is deactivated if neither its own cell nor the cell above it is in that
 * area, so pieces coming into view show before the move and pieces leaving view are hidden only
 * after it.
 */
using Entitas;
using UnityEngine;
using DG.Tweening;

public class CameraAnimation : TweenAnimation
{
	private readonly Vector2 _toPosition;
	private readonly Vector3 _transformOffset;

	public CameraAnimation(Vector2 toPosition, Vector3 transformOffset) : base(AnimationPhase.MoveActiveArea)
	{
		_toPosition = toPosition;
		_transformOffset = transformOffset;
	}

	public Vector2 toPosition
	{
		get { return _toPosition; }
	}

	protected override Tween CreateTweenerImpl()
	{
		Vector3 newPosition = CameraPosition.GetCameraTransformPosition(_toPosition, _transformOffset);
		Vector3 newPosition2d = new Vector3(newPosition.x, newPosition.y);
		// Distance is measured in 2D from where the camera is when the tween is built; for
		// example, 3 units with a factor of 0.2 gives 0.6 seconds, and the same spot gives a
		// zero-length move.
		float distanceBetweenPositions = Vector2.Distance(Camera.main.transform.position, newPosition2d);
		float animDuration =
			distanceBetweenPositions * AnimationDurations.instance.cameraMovementFactor;
		return Camera.main.transform.DOMove(newPosition, animDuration)
			.OnStart(ActiveViewsInActiveArea)
			.OnComplete(DeactivateViewOutsideActiveArea)
			.SetEase(CameraEase);
	}

	private void ActiveViewsInActiveArea()
	{
		Entity[] entitiesWithActiveView = Pools.core.GetEntities(
			Matcher.AllOf(
				CoreMatcher.GridPosition,
				CoreMatcher.DefinitionSymbol,
				CoreMatcher.PieceViewController)).InActiveArea(Pools.core.activeArea);

		foreach (var entity in entitiesWithActiveView)
		{
			entity.pieceViewController.viewController.Activate();
		}
	}

	private void DeactivateViewOutsideActiveArea()
	{
		Entity[] allPieces = Pools.core.GetEntities(
			Matcher.AllOf(
				CoreMatcher.GridPosition,
				CoreMatcher.DefinitionSymbol,
				CoreMatcher.PieceViewController));

		ActiveAreaComponent activeArea = Pools.core.activeArea;
		foreach (var piece in allPieces)
		{
			IntVector2 pos = piece.gridPosition.position;
			IntVector2 posUp = pos + IntVector2.up;
			// A piece whose cell is just outside the area but whose upper neighbour is inside
			// keeps its view active.
			if (!activeArea.IsInActiveArea(pos) && !activeArea.IsInActiveArea(posUp))
			{
				piece.pieceViewController.viewController.Deactivate();
			}
		}
	}

	public static Ease CameraEase
	{
		get { return Ease.InOutSine; }
	}
}
