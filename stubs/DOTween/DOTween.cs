// Stand-in for DOTween's DG.Tweening.DOTween: makes sequences and generic tweens, kills tweens, and
// advances every top-level tween once per frame on the Unity stand-in's frame loop (scaled time),
// subscribing to EngineLoop.afterUpdate when the first tween is made.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> _tweens = new List<Tween>();
		static bool _hooked;

		public static Sequence Sequence() { return Add(new Sequence()); }

		public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
		{
			return Add(new ValueTweener<Vector2>(null, getter, setter, endValue, duration, (a, b, r) => a + (b - a) * r, (a, b) => a + b));
		}

		// Kills the top-level tweens with this target; returns how many.
		public static int Kill(object target)
		{
			var killed = 0;
			foreach (var t in _tweens.ToArray())
				if (t.active && ReferenceEquals(t.target, target))
				{
					t.Despawn();
					killed++;
				}
			return killed;
		}

		public static int KillAll()
		{
			var all = _tweens.ToArray();
			foreach (var t in all)
				t.Despawn();
			return all.Length;
		}

		internal static T Add<T>(T tween) where T : Tween
		{
			if (!_hooked)
			{
				_hooked = true;
				EngineLoop.afterUpdate += Update;
			}
			_tweens.Add(tween);
			return tween;
		}

		internal static void Remove(Tween tween) { _tweens.Remove(tween); }

		// Tweens made during this update start on the next one.
		static void Update()
		{
			foreach (var t in _tweens.ToArray())
				if (t.active && !t.isSequenced)
					t.Update(Time.deltaTime);
		}
	}
}
