/*
 * Shrinks the piece to half scale and then back to full size; each half takes the damage duration,
 * so the whole tween lasts twice that.
 */
using DG.Tweening;
using UnityEngine;

public class DamageAnimation : PieceAnimation
{
	public DamageAnimation() : base(AnimationPhase.Despawn)
	{
	}

	protected override Tween CreateTweenerImpl()
	{
		GameObject go = viewController.gameObject;

		Tweener zoomIn = go.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), AnimationDurations.instance.damage);
		Tweener zoomOut = go.transform.DOScale(Vector3.one, AnimationDurations.instance.damage);

		return DOTween.Sequence().Append(zoomIn).Append(zoomOut);
	}
}
