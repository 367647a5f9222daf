/*
 * After the inherited delay, one callback despawns the piece view and queues the line remover
 * sound, then the sequence waits the line remover time; the left and right fields are public
 * values set by the caller.
 */
using DG.Tweening;
using Game.Core;
using Game.Core.Audio;
using UnityEngine.Assertions;
using Alsanor.UIAutomation.PuzzleEngine;
using UnityEngine;

public class SuperGemRowRemoverAnimation : PieceAnimation
{
	public IntVector2 left;
	public IntVector2 right;

	public SuperGemRowRemoverAnimation(AnimationPhase animationPhase = AnimationPhase.Despawn)
		: base(animationPhase)
	{
	}

	protected override Tween CreateTweenerImpl()
	{
		return DOTween.Sequence()
			.SetDelay(delay)
			.AppendCallback(() =>
			{
				viewController.Despawn();
				Pools.meta.AddSoundEffect(SoundEffectName.ActivateLineRemover);
			})
			.AppendInterval(AnimationDurations.instance.superGemLineRemover);
	}
}
