/*
 * Produces an empty sequence whose start delay is the display time for the mega gem combination,
 * so it only holds its phase for that long.
 */
using DG.Tweening;
using UnityEngine;

public class MegaGemAnticipation : PieceAnimation
{
	private MegaGemType _megaGem;

	public MegaGemAnticipation(MegaGemType megaGem, AnimationPhase animationPhase) : base(animationPhase)
	{
		_megaGem = megaGem;
	}

	protected override Tween CreateTweenerImpl()
	{
		return DOTween.Sequence().SetDelay(GetAnticipationTime(_megaGem));
	}

	private float GetAnticipationTime(MegaGemType type)
	{
		// Types with no case give 0, so the tween has no wait.
		switch (type)
		{
			case MegaGemType.BombBomb:
				return AnimationDurations.instance.megaGemBombBombDisplayTime;
			case MegaGemType.LineBomb:
				return AnimationDurations.instance.megaGemBombBombDisplayTime;
			case MegaGemType.LineColor:
				return AnimationDurations.instance.megaGemColorLineDisplayTime;
			case MegaGemType.BombColor:
				return AnimationDurations.instance.megaGemColorBombDisplayTime;
			case MegaGemType.ColorColor:
				return AnimationDurations.instance.megaGemColorColorDisplayTime;
			case MegaGemType.LineLine:
				return AnimationDurations.instance.megaGemLineLineDisplayTime;
			default:
				return 0;
		}
	}
}
