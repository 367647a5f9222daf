/*
 * Runs the given move action and plays the base sound as soon as the tween is built, then returns
 * a tween that moves the bandit view to the grid cell, used as world x and y with z at zero, over
 * the given duration.
 */
using DG.Tweening;
using UnityEngine;
using Alsanor.UIAutomation.PuzzleEngine;

public class MoveBanditAnimation : TweenAnimation
{
	private readonly IBanditController _viewController;
	private readonly IntVector2 _toPosition;
	private readonly System.Action _moveAction;
	private float _duration;

	public MoveBanditAnimation(IntVector2 toPosition, IBanditController viewController, System.Action moveAction,
		float duration) : base(AnimationPhase.MoveItemLover)
	{
		_viewController = viewController;
		_toPosition = toPosition;
		_moveAction = moveAction;
		_duration = duration;
	}

	public IntVector2 toPosition
	{
		get { return _toPosition; }
	}

	protected override Tween CreateTweenerImpl()
	{
		System.Action action = () =>
		{
			_moveAction();
		};
		// This runs when CreateTweener is called, not when the tween starts, so the action's
		// effects come before any playback.
		action();
		PlaySound();
		Vector3 newPosition = new Vector3(_toPosition.x, _toPosition.y);
		Transform t = _viewController.gameObject.transform;
		Tweener tweener = t.DOMove(newPosition, _duration);
		return tweener;
	}
}
