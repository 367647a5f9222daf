/*
 * After the inherited delay, one callback despawns the piece view and queues the line remover
 * sound, then the sequence waits the line remover time; the up and down fields are public values
 * set by the caller.
 */
using DG.Tweening;
using Game.Core;
using Game.Core.Audio;
using UnityEngine.Assertions;
using Alsanor.UIAutomation.PuzzleEngine;
using UnityEngine;

public class SuperGemColumnRemoverAnimation : PieceAnimation
{
	public IntVector2 up;
	public IntVector2 down;

	public SuperGemColumnRemoverAnimation(AnimationPhase animationPhase = AnimationPhase.Despawn)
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
