/*
 * Despawns the piece at its delay, plays the set sound at that same moment unless it is None, and
 * holds for the despawn duration.
 */
using DG.Tweening;

public class DespawnAnimation : PieceAnimation
{
	public DespawnAnimation(AnimationPhase animationPhase = AnimationPhase.Despawn) : base(animationPhase)
	{
	}

	protected override Tween CreateTweenerImpl()
	{
		Sequence sequence = DOTween
			.Sequence()
			.InsertCallback(delay, viewController.Despawn)
			.AppendInterval(AnimationDurations.instance.despawn);

		if (_sound != SoundEffectName.None)
		{
			sequence.InsertCallback(delay, PlaySound);
		}

		return sequence;
	}
}
