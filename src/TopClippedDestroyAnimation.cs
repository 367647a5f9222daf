/*
 * Moves a piece view one unit up from wherever it is, because the move is relative, and destroys
 * its game object when the tween completes.
 */
using DG.Tweening;
using UnityEngine;

public class TopClippedDestroyAnimation : PieceAnimation
{
	public TopClippedDestroyAnimation(IPieceController viewController) : base(AnimationPhase.MoveActiveArea)
	{
		this.viewController = viewController;
	}

	protected override Tween CreateTweenerImpl()
	{
		var tween = viewController.gameObject.transform.DOMove(Vector3.up, AnimationDurations.instance.TopClippedMoveUpDuration)
			.SetRelative()
			.OnComplete(()=>
			{
				Assets.Destroy(viewController.gameObject);
			});
		return tween;
	}
}
