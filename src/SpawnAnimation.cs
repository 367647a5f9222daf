/*
 * Puts a piece view on its spawn cell as soon as the tween is built, then returns a sequence that
 * calls the view's spawn method, queues the sound unless it is None, and waits the configured
 * spawn time, which gives the tween its length.
 */
using Game.Core;
using UnityEngine;
using UnityEngine.Assertions;
using DG.Tweening;
using Game.Core.Audio;
using Alsanor.UIAutomation.PuzzleEngine;

public class SpawnAnimation : PieceAnimation
{
	private readonly IntVector2 _spawnPosition;
	private readonly SoundEffectName _soundEffect;

	public SpawnAnimation(IntVector2 spawnPosition, IPieceController viewController, AnimationPhase phase,
		SoundEffectName soundEffect = SoundEffectName.None) : base(phase)
	{
		this.viewController = viewController;
		_spawnPosition = spawnPosition;
		_soundEffect = soundEffect;
	}

	public IntVector2 spawnPosition
	{
		get { return _spawnPosition; }
	}

	protected override Tween CreateTweenerImpl()
	{
		var gameObject = viewController.gameObject;
		// This sets localPosition, so the cell is taken relative to the view's parent, and it
		// happens before playback starts.
		gameObject.transform.localPosition = new Vector3(_spawnPosition.x, _spawnPosition.y);
		return DOTween.Sequence()
			.AppendCallback(() =>
			{
				viewController.Spawn();
				if (_soundEffect != SoundEffectName.None)
				{
					Pools.meta.AddSoundEffect(_soundEffect);
				}
			})
			.AppendInterval(AnimationDurations.instance.spawn);
	}
}
