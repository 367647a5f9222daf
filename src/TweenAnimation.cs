/*
 * Base class for the animations: subclasses build the tween, and CreateTweener wraps each new
 * tween in a time controller, so timeController is null until the first call and is replaced on
 * every later call. It also holds the phase, an optional sound that PlaySound queues unless it is
 * None, and a fire-and-forget flag that defaults to false.
 */
using DG.Tweening;
using Game.Core.Audio;
using UnityEngine;

public abstract class TweenAnimation : ITweenAnimation
{
	protected SoundEffectName _sound;
	protected ITimeController _timeController;
	public GameObject view;

	private AnimationPhase _phase;

	protected TweenAnimation(AnimationPhase phase)
	{
		_phase = phase;
	}

	protected abstract Tween CreateTweenerImpl();

	#region Implementation of ITweenAnimation

	public SoundEffectName sound
	{
		get { return _sound; }
		set { _sound = value; }
	}

	public ITimeController timeController
	{
		get { return _timeController; }
		private set { _timeController = value; }
	}

	public AnimationPhase animationPhase
	{
		get { return _phase; }
	}

	public Tween CreateTweener()
	{
		var resultTween = CreateTweenerImpl();
		timeController = new TweenTimeController(resultTween);
		return resultTween;
	}

	public virtual bool isFireAndForget { get { return false; } }

	public virtual void PlaySound()
	{
		if (sound != SoundEffectName.None)
		{
			Pools.meta.AddSoundEffect(sound);
		}
	}

	#endregion
}
