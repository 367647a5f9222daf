/*
 * Calls the piece view's despawn in a sequence callback and then holds for the configured combo
 * supergem despawn time, so the tween lasts exactly that wait.
 */
using DG.Tweening;
using Game.Core;
using Game.Core.Audio;
using UnityEngine.Assertions;
using Alsanor.UIAutomation.PuzzleEngine;
using UnityEngine;

public class SuperComboGemDespawnAnimation : PieceAnimation
{
	public SuperComboGemDespawnAnimation(AnimationPhase animationPhase = AnimationPhase.Despawn)
		: base(animationPhase)
	{
	}

	protected override Tween CreateTweenerImpl()
	{
		return DOTween.Sequence()
			.AppendCallback(viewController.Despawn)
			.AppendInterval(AnimationDurations.instance.comboSupergemDespawn);
	}
}
