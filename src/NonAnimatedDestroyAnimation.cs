/*
 * Waits for the piece's delay and then destroys its game object through Assets.Destroy, without
 * the controller's despawn.
 */
using DG.Tweening;
using UnityEngine;

public class NonAnimatedDestroyAnimation : PieceAnimation
{
	public NonAnimatedDestroyAnimation(IPieceController viewController, AnimationPhase animationPhase) : base(animationPhase)
	{
		this.viewController = viewController;
	}

	protected override Tween CreateTweenerImpl()
	{
		return DOTween.Sequence()
		              .AppendInterval(delay)
		              .AppendCallback(() =>
		              {
			              Assets.Destroy(viewController.gameObject);
		              });
	}
}
