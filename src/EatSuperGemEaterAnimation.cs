/*
 * Updates the eater's collected super gem count, then has it eat the target's game object. The
 * sequence then holds for the eat duration.
 */
using DG.Tweening;
using UnityEngine;

public class EatSuperGemEaterAnimation : TweenAnimation
{
	private readonly ISuperGemEaterController _viewController;
	private IPieceController _target;
	private int _supergemsCollected;

	public EatSuperGemEaterAnimation(ISuperGemEaterController viewController, IPieceController target, int supergemsCollected) : base(AnimationPhase.EatSuperGemEater)
	{
		_viewController = viewController;
		_target = target;
		_supergemsCollected = supergemsCollected;
	}


	protected override Tween CreateTweenerImpl()
	{
		var sequence = DOTween.Sequence();
		// Both callbacks run at the start of the sequence, in append order.
		sequence.AppendCallback(() => { _viewController.SetSuperGemsCollected(_supergemsCollected); });
		sequence.AppendCallback(() => { _viewController.Eat(_target.gameObject); });
		sequence.AppendInterval(AnimationDurations.instance.SuperGemEaterEatDuration);
		return sequence;
	}
}
