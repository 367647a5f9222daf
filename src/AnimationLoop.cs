/*
 * Combines several child animations into one DOTween sequence that starts them staggered in time,
 * so they overlap rather than run back to back.
 */
using DG.Tweening;
using UnityEngine;

public class AnimationLoop : TweenAnimation
{
	private TweenAnimation[] _animations;
	private float _delay;
	private float _initialDelay;

	public AnimationLoop(AnimationPhase phase, TweenAnimation[] animations, float delay = 0, float initialDelay = 0) : base(phase)
	{
		_animations = animations;
		_delay = delay;
		_initialDelay = initialDelay;
	}

	protected override Tween CreateTweenerImpl()
	{
		Sequence sequence = DOTween.Sequence();

		for (int i = 0; i < _animations.Length; i++)
		{
			TweenAnimation anim = _animations[i];
			Tween tween = anim.CreateTweener();

			// Child i starts at initialDelay + i × delay; with an initial delay of 0.2 and a delay
			// of 0.1, the children start at 0.2, 0.3 and 0.4 s.
			sequence.Insert(_initialDelay + i * _delay, tween);
		}

		return sequence;
	}
}
