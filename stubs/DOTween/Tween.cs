// Stand-in for DOTween's DG.Tweening.Tween, Tweener, TweenCallback and LoopType: a tween's
// timeline (delay, loops, ease, callbacks) and the typed tweener that moves a value from its
// start to its end. Top-level tweens are advanced by DOTween each frame; a nested one is driven
// by its Sequence.
using System;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum LoopType { Restart, Yoyo }

	public abstract class Tween
	{
		public float timeScale = 1f;

		internal object target;
		internal Ease ease;
		internal AnimationCurve easeCurve;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType;
		internal bool isRelative;
		internal bool isSequenced;
		internal bool active = true;
		internal bool startupDone;
		internal TweenCallback onStart, onStepComplete, onComplete, onKill;

		bool _playing = true;
		bool _started;
		bool _complete;
		float _elapsedDelay;
		float _elapsed;
		int _completedLoops;

		// One loop's length in seconds.
		internal abstract float duration { get; }

		internal float fullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

		internal bool started { get { return _started; } }

		// Reads the start values when the tween first plays.
		internal abstract void Startup();

		// Shows the tween at the given position within one loop.
		internal abstract void Apply(float position);

		public bool IsPlaying() { return active && _playing; }

		public void Play()
		{
			if (active && !_complete)
				_playing = true;
		}

		// A nested tween is controlled by its sequence and can't be killed on its own.
		public void Kill()
		{
			if (active && !isSequenced)
				Despawn();
		}

		internal virtual void Despawn()
		{
			active = false;
			_playing = false;
			DOTween.Remove(this);
			Fire(onKill);
		}

		// The eased ratio at a position within one loop.
		internal float Ratio(float position)
		{
			if (easeCurve != null)
				return easeCurve.Evaluate(duration > 0f ? position / duration : 1f);
			return EaseManager.Evaluate(ease, position, duration);
		}

		internal bool targetDestroyed { get { return target is UnityEngine.Object o && o == null; } }

		// One frame for a top-level tween: the delay first, then the timeline. As DOTween's safe mode
		// does, a tween whose target was destroyed or whose update fails is killed.
		internal void Update(float deltaTime)
		{
			if (targetDestroyed)
			{
				Despawn();
				return;
			}
			if (!_playing)
				return;
			deltaTime *= timeScale;
			if (_elapsedDelay < delay)
			{
				_elapsedDelay += deltaTime;
				if (_elapsedDelay < delay)
					return;
				deltaTime = _elapsedDelay - delay;
			}
			try
			{
				Goto(_elapsed + deltaTime);
			}
			catch (Exception e)
			{
				Debug.LogWarning("A tween was killed after an error in its update: " + e);
				Despawn();
			}
		}

		// Moves the timeline to `elapsed` seconds after its start (delay excluded), firing OnStart
		// on the first move, OnStepComplete at each loop's end and OnComplete at the last one.
		internal void Goto(float elapsed)
		{
			if (!_started)
			{
				_started = true;
				if (!startupDone)
				{
					startupDone = true;
					Startup();
				}
				Fire(onStart);
				if (!active)
					return;
			}
			var d = duration;
			var total = loops >= 0 ? loops : d > 0f ? int.MaxValue : 1;
			var done = d > 0f ? (int)Math.Min(elapsed / d, total) : total;
			if (elapsed < _elapsed)
			{
				_completedLoops = done;
				_complete = false;
			}
			_elapsed = elapsed;
			while (_completedLoops < done)
			{
				ApplyLoop(_completedLoops, d);
				_completedLoops++;
				Fire(onStepComplete);
				if (!active)
					return;
			}
			if (_completedLoops < total)
			{
				ApplyLoop(_completedLoops, elapsed - _completedLoops * d);
				return;
			}
			if (_complete)
				return;
			_complete = true;
			_playing = false;
			Fire(onComplete);
			if (active && !isSequenced)
				Despawn();
		}

		// A Yoyo tween runs its odd loops backwards.
		void ApplyLoop(int loop, float position)
		{
			Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - position : position);
		}

		// As DOTween's safe mode does, an error in a callback is logged and the tween goes on.
		internal static void Fire(TweenCallback callback)
		{
			if (callback == null)
				return;
			try
			{
				callback();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}

	public abstract class Tweener : Tween
	{
		// Swaps the start and end: the target jumps to the given value now and tweens back to
		// where it was.
		internal abstract void SetFrom();
	}

	// A tweener of one value of type T, read and written through getter and setter. `evaluate` gives
	// the value at an eased ratio between start and end; `add` (null if relative values don't apply)
	// adds a change to a value.
	internal sealed class ValueTweener<T> : Tweener
	{
		readonly DOGetter<T> _getter;
		readonly DOSetter<T> _setter;
		readonly Func<T, T, float, T> _evaluate;
		readonly Func<T, T, T> _add;
		readonly float _duration;
		T _start, _end;

		public ValueTweener(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> evaluate, Func<T, T, T> add)
		{
			this.target = target;
			ease = Ease.OutQuad;
			_getter = getter;
			_setter = setter;
			_end = endValue;
			_duration = duration;
			_evaluate = evaluate;
			_add = add;
		}

		internal override float duration { get { return _duration; } }

		internal override void Startup()
		{
			_start = _getter();
			if (isRelative && _add != null)
				_end = _add(_start, _end);
		}

		internal override void SetFrom()
		{
			if (startupDone || _add == null)
				return;
			startupDone = true;
			var current = _getter();
			_start = isRelative ? _add(current, _end) : _end;
			_end = current;
			_setter(_start);
		}

		// A nested tween whose target was destroyed leaves it alone.
		internal override void Apply(float position)
		{
			if (!targetDestroyed)
				_setter(_evaluate(_start, _end, _duration > 0f ? Ratio(position) : 1f));
		}
	}
}
