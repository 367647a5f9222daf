/*
 * Calls an action after a delay on the tween clock, so the wait follows game time like the tweens
 * around it do.
 */
using System;
using DG.Tweening;

public static class DelayHelper
{
	public static Sequence DelayCall(float delay, Action action)
	{
		return DOTween.Sequence()
			.AppendInterval(delay)
			.AppendCallback(() => action());
	}
}
