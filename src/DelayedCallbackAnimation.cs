/*
 * Fires one callback after a delay. Without a callback, the empty DelayCallback is used, so the
 * tween only waits out the delay.
 */
using DG.Tweening;
using UnityEngine;

public class DelayedCallbackAnimation : TweenAnimation
{
	private float _delay;
	private TweenCallback _callback;

	public DelayedCallbackAnimation(AnimationPhase phase, float delay, TweenCallback callback = null) : base(phase)
	{
		if (callback == null)
		{
			callback = DelayCallback;
		}

		_callback = callback;
		_delay = delay;
	}

	protected override Tween CreateTweenerImpl()
	{
		Sequence sequence = DOTween.Sequence();
		sequence.InsertCallback(_delay, _callback);
		return sequence;
	}

	private void DelayCallback()
	{
	}
}
