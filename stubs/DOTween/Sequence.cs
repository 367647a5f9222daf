// Stand-in for DOTween's DG.Tweening.Sequence: a timeline of nested tweens and callbacks placed
// by Append/Insert. The sequence moves its nested tweens to its own position each frame; a nested
// tween's delay becomes part of its place, and an infinite loop plays once.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public sealed class Sequence : Tween
	{
		sealed class Item
		{
			public float at;
			public Tween tween;
			public TweenCallback callback;
			public bool fired;
		}

		readonly List<Item> _items = new List<Item>();
		float _duration;

		internal Sequence()
		{
			ease = Ease.Linear;
		}

		internal override float duration { get { return _duration; } }

		internal override void Startup() { }

		public Sequence Append(Tween tween) { return Insert(_duration, tween); }

		public Sequence AppendCallback(TweenCallback callback) { return InsertCallback(_duration, callback); }

		public Sequence AppendInterval(float interval)
		{
			_duration += interval;
			return this;
		}

		public Sequence Insert(float atPosition, Tween tween)
		{
			if (tween == null || !tween.active || tween.isSequenced || tween == this)
				return this;
			DOTween.Remove(tween);
			tween.isSequenced = true;
			atPosition += tween.delay;
			tween.delay = 0f;
			if (tween.loops < 0)
				tween.loops = 1;
			_items.Add(new Item { at = atPosition, tween = tween });
			_duration = Math.Max(_duration, atPosition + tween.fullDuration);
			return this;
		}

		public Sequence InsertCallback(float atPosition, TweenCallback callback)
		{
			if (callback != null)
				_items.Add(new Item { at = atPosition, callback = callback });
			_duration = Math.Max(_duration, atPosition);
			return this;
		}

		// The sequence's ease (Linear unless set) bends its whole timeline. Callbacks fire once per
		// loop when the position reaches them; nested tweens follow from their place on.
		internal override void Apply(float position)
		{
			var p = ease == Ease.Linear && easeCurve == null ? position : Ratio(position) * _duration;
			foreach (var item in _items)
			{
				if (item.callback != null)
				{
					if (p < item.at)
						item.fired = false;
					else if (!item.fired)
					{
						item.fired = true;
						Fire(item.callback);
					}
				}
				else if (p >= item.at || item.tween.started)
					item.tween.Goto(Math.Clamp(p - item.at, 0f, item.tween.fullDuration));
				if (!active)
					return;
			}
		}

		internal override void Despawn()
		{
			base.Despawn();
			foreach (var item in _items)
				if (item.tween != null && item.tween.active)
					item.tween.Despawn();
		}
	}
}
