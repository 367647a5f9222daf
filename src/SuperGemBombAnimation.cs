/*
 * Despawns the piece view after the inherited delay, which applies to the whole sequence, then
 * holds for the configured bomb duration.
 */
using DG.Tweening;
using Game.Core;
using UnityEngine.Assertions;
using Alsanor.UIAutomation.PuzzleEngine;
using UnityEngine;

public class SuperGemBombAnimation : PieceAnimation
{
	public SuperGemBombAnimation(AnimationPhase animationPhase = AnimationPhase.Despawn)
		: base(animationPhase)
	{
	}

	protected override Tween CreateTweenerImpl()
	{
		return DOTween.Sequence()
			.SetDelay(delay)
			.AppendCallback(viewController.Despawn)
			.AppendInterval(AnimationDurations.instance.superGemBomb);
	}
}
