/*
 * Flies a companion gem view to a grid cell with sine easing over the configured soul-creation
 * duration. The flying sound is queued when the tween starts. The gem for the given companion
 * type, host and color is created, and its creation sound queued, only in OnComplete, so a tween
 * killed before it finishes creates nothing.
 */
using DG.Tweening;
using Game.Core;
using Game.Core.Audio;
using UnityEngine.Assertions;
using Alsanor.UIAutomation.PuzzleEngine;
using UnityEngine;

public class PlaceCompanionGemAnimation : TweenAnimation
{
	private readonly ICompanionGemController _controller;
	private readonly IntVector2 _toPosition;
	private readonly ICompanionGemHostController _host;
	private readonly CompanionType _companionType;
	private readonly int _color;

	public PlaceCompanionGemAnimation(ICompanionGemController companionGem, IntVector2 toPosition,
		CompanionType companionType, ICompanionGemHostController host, int color)
		: base(AnimationPhase.CompanionGemPlacement)
	{
		_controller = companionGem;
		_toPosition = toPosition;
		_companionType = companionType;
		_color = color;
		_host = host;
	}

	protected override Tween CreateTweenerImpl()
	{
		return _controller.gameObject.transform
			.DOMove(new Vector3(_toPosition.x, _toPosition.y), AnimationDurations.instance.companionGemSoulCreation)
			.SetEase(Ease.InOutSine)
			.OnStart(() => { Pools.meta.AddSoundEffect(SoundEffectName.CompanionSoulFlying); })
			.OnComplete(() =>
			{
				_controller.CreateCompanionGem(_companionType, _host, _color);
				Pools.meta.AddSoundEffect(SoundEffectName.CreateCompanionGem);
			});
	}
}
