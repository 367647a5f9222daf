/*
 * Moves an item lover view to a board cell while switching sorting layers around the move. The
 * constructor switches to the animating layer right away. The tween runs the move action as soon
 * as it is built, then slides the view after an optional delay. It sets a row-based sorting order
 * on the animating layer at the switch delay, and restores the after-animation layer when the move
 * ends.
 */
using DG.Tweening;
using UnityEngine;

public class MoveItemLoverAnimation : TweenAnimation
{
	private readonly IItemLoverController _viewController;
	private readonly IntVector2 _toPosition;
	private readonly System.Action _moveAction;
	private readonly bool _hasDelay;
	private readonly string _sortingLayerWhileAnimating;
	private readonly string _sortingLayerAfterAnimation;

	public MoveItemLoverAnimation(IntVector2 toPosition, IItemLoverController viewController, System.Action moveAction, bool hasDelay, string sortingLayerWhileAnimating, string sortingLayerAfterAnimation)
		: base(AnimationPhase.MoveItemLover)
	{
		_viewController = viewController;
		_toPosition = toPosition;
		_moveAction = moveAction;
		_hasDelay = hasDelay;
		_sortingLayerWhileAnimating = sortingLayerWhileAnimating;
		_sortingLayerAfterAnimation = sortingLayerAfterAnimation;

		_viewController.SetSortingLayer(_sortingLayerWhileAnimating);
	}

	public IntVector2 toPosition => _toPosition;

	protected override Tween CreateTweenerImpl()
	{
		var sequence = DOTween.Sequence();

		// Runs when the tween is created, not when it plays.
		_moveAction();

		Vector3 moveTo = new Vector3(_toPosition.x, _toPosition.y);

		Transform transform = _viewController.gameObject.transform;

		Tweener tween = transform.DOMove(moveTo, AnimationDurations.instance.itemLoverMoveDuration);

		tween.OnComplete(() =>
		{
			_viewController.SetSortingLayer(_sortingLayerAfterAnimation);
		});

		float delay = _hasDelay ? AnimationDurations.instance.itemLoverMoveDelay : 0;

		sequence.Insert(delay, tween);

		sequence.InsertCallback(AnimationDurations.instance.itemLoverSwitchLayerDelay + delay, () =>
		{
			// The sorting order follows the destination row y.
			_viewController.SetSortingOrderForSpecificLayer(_toPosition.y, _sortingLayerWhileAnimating);
		});

		return sequence;
	}
}
