/*
 * Drops a piece view along a straight-line path through grid points with a cubic ease-in after a
 * delay. The path is built once at construction. When the tween is built the view is snapped to
 * the first point; it is marked trickling at start and landed, with an optional sound, on
 * completion.
 */
using System.Collections.Generic;
using Game.Core;
using UnityEngine;
using UnityEngine.Assertions;
using DG.Tweening;
using Game.Core.Audio;
using Alsanor.UIAutomation.PuzzleEngine;

public class TrickleAnimation : PieceAnimation
{
	private Vector3[] _animationPath;
	private float _delay;
	private SoundEffectName _soundEffect;

	public TrickleAnimation(List<IntVector2> points, IPieceController viewController, float delay,
		SoundEffectName soundEffect) : base(AnimationPhase.Trickle)
	{
		BuildAnimationPath(points);
		this.viewController = viewController;
		_delay = delay;
		_soundEffect = soundEffect;
	}

	public Vector3[] animationPath
	{
		get { return _animationPath; }
	}

	protected override Tween CreateTweenerImpl()
	{
		var gameObject = viewController.gameObject;
		// An empty point list makes this index throw, so at least one point is required.
		gameObject.transform.position = _animationPath[0];
		// With vertical drop d, duration is d*trickle - (d-1)^2*correction; for example, d=3 with
		// trickle 0.1 and correction 0.01 gives 0.3 - 0.04 = 0.26 seconds.
		var durationRatio = gameObject.transform.position.y - _animationPath[_animationPath.Length - 1].y;
		var duration = durationRatio * AnimationDurations.instance.trickle -
		               Mathf.Pow(durationRatio - 1f, 2f) * AnimationDurations.instance.trickleSpeedCorrection;
		return gameObject.transform.DOPath(_animationPath, duration, PathType.Linear, PathMode.Ignore)
			.SetDelay(_delay)
			.SetEase(Ease.InCubic)
			.OnStart(viewController.Trickling)
			.OnComplete(() =>
			{
				viewController.Land();
				if (_soundEffect != SoundEffectName.None)
				{
					Pools.meta.AddSoundEffect(_soundEffect);
				}
			});
	}

	private void BuildAnimationPath(List<IntVector2> points)
	{
		int pathLength = points.Count;
		_animationPath = new Vector3[points.Count];
		for (var i = 0; i < pathLength; i++)
		{
			var point = points[i];
			_animationPath[i] = new Vector3(point.x, point.y);
		}
	}
}
