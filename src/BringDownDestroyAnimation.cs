/*
 * Despawns a piece after its delay and moves its mesh to the "Bringdown" sorting layer. The
 * sequence then holds for the bring-down duration, so it lasts that long after the despawn.
 */
using DG.Tweening;
using UnityEngine;

public class BringDownDestroyAnimation : PieceAnimation
{
	public BringDownDestroyAnimation() : base(AnimationPhase.BringDown)
	{
	}

	protected override Tween CreateTweenerImpl()
	{
		return DOTween.Sequence().SetDelay(delay)
		              .AppendCallback(viewController.Despawn)
		              .AppendCallback(() =>
		              {
			              viewController.gameObject.GetComponent<MeshRenderer>().sortingLayerName = "Bringdown";
		              })
		              .AppendInterval(AnimationDurations.instance.bringDownDestroy);
	}
}
