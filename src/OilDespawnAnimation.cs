/*
 * Despawns an oil piece after its delay in the oil grow phase, then holds for the oil destroy
 * duration.
 */
using DG.Tweening;
using UnityEngine;

public class OilDespawnAnimation : PieceAnimation
{
	public OilDespawnAnimation() : base(AnimationPhase.OilGrow)
	{
	}

	protected override Tween CreateTweenerImpl()
	{
		return DOTween.Sequence()
		              .SetDelay(delay)
		              .AppendCallback(viewController.Despawn)
		              .AppendInterval(AnimationDurations.instance.oildDestroy);
	}
}
