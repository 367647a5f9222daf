// Stand-in for DOTween's DG.Tweening.TweenSettingsExtensions: the chained settings and callbacks
// src uses on tweens and sequences. Settings read at the start (relative, from) take effect only
// before the tween has started.
using UnityEngine;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			t.easeCurve = null;
			return t;
		}

		public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
		{
			t.easeCurve = animCurve;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			if (!t.isSequenced)
				t.delay = delay;
			return t;
		}

		// loops -1 loops forever.
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			if (!t.isSequenced)
			{
				t.loops = loops < 0 ? -1 : System.Math.Max(1, loops);
				t.loopType = loopType;
			}
			return t;
		}

		// The end value is taken as a change from the start value.
		public static T SetRelative<T>(this T t) where T : Tween
		{
			if (!t.startupDone)
				t.isRelative = true;
			return t;
		}

		// Tweens from the given value to the current one: the target takes the given value at once.
		public static T From<T>(this T t) where T : Tweener
		{
			t.SetFrom();
			return t;
		}

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onStart = action;
			return t;
		}

		// Fires at the end of each loop (and so at the end of a tween without loops).
		public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onStepComplete = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		// Fires when the tween is killed, also by the automatic kill after it completes.
		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onKill = action;
			return t;
		}
	}
}
