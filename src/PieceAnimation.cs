/*
 * Base for animations that act on one piece's view controller with a start delay.
 */
using DG.Tweening;
using UnityEngine;

public abstract class PieceAnimation : TweenAnimation
{
	public IPieceController viewController;
	protected float _delay;

	protected PieceAnimation(AnimationPhase phase) : base(phase)
	{
	}

	public float delay
	{
		get { return _delay; }
		set
		{
			// The delay keeps the smallest value set: it takes any value while still 0, and after
			// that only a smaller one; 0.3 followed by 0.5 stays 0.3.
			if (value < _delay || _delay == 0)
			{
				_delay = value;
			}
		}
	}
}
