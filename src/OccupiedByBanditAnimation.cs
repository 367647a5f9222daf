/*
 * Moves a piece view to a grid cell, used as world x and y with z at zero, over a duration the
 * caller gives, in the same phase as the bandit move; unlike that animation it runs no action and
 * plays no sound.
 */
using DG.Tweening;
using UnityEngine;
using Alsanor.UIAutomation.PuzzleEngine;

public class OccupiedByBanditAnimation : TweenAnimation
{
	private readonly IPieceController _viewController;
	private readonly IntVector2 _toPosition;
	private readonly float _duration;

	public OccupiedByBanditAnimation(IntVector2 toPosition, IPieceController viewController, float duration) : base(
		AnimationPhase.MoveItemLover)
	{
		_viewController = viewController;
		_toPosition = toPosition;
		_duration = duration;
	}

	public IntVector2 toPosition
	{
		get { return _toPosition; }
	}

	protected override Tween CreateTweenerImpl()
	{
		Vector3 newPosition = new Vector3(_toPosition.x, _toPosition.y);
		Transform t = _viewController.gameObject.transform;
		Tweener tweener = t.DOMove(newPosition, _duration);
		return tweener;
	}
}
