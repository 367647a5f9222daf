/*
 * After the inherited delay, one callback despawns the piece view and queues the color remover
 * sound, then the sequence waits the configured color remover time, which sets the tween's length.
 */
using DG.Tweening;
using Game.Core;
using Game.Core.Audio;
using UnityEngine.Assertions;
using Alsanor.UIAutomation.PuzzleEngine;
using UnityEngine;

public class SuperGemColorRemoverAnimation : PieceAnimation
{
	public SuperGemColorRemoverAnimation(AnimationPhase animationPhase = AnimationPhase.Despawn)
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
				Pools.meta.AddSoundEffect(SoundEffectName.ActivateColorRemover);
			})
			.AppendInterval(AnimationDurations.instance.superGemColorRemover);
	}
}
