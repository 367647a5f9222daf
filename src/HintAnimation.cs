/*
 * Nudges a piece back and forth along a direction.
 */
using DG.Tweening;
using UnityEngine;

public class HintAnimation : PieceAnimation
{
	private IntVector2 _direction;

	public HintAnimation(IPieceController viewController, IntVector2 direction, AnimationPhase animationPhase) : base(animationPhase)
	{
		this.viewController = viewController;
		_direction = direction;
	}

	protected override Tween CreateTweenerImpl()
	{
		Vector3 offset = new Vector3(_direction.x, _direction.y) * AnimationDurations.instance.hintDistance;

		// A relative move of direction × hintDistance; four yoyo loops go out, back, out and back,
		// so the piece ends where it started.
		return viewController.gameObject.transform.DOMove(offset, AnimationDurations.instance.hint)
			.SetLoops(4, LoopType.Yoyo)
			.SetRelative();
	}
}
