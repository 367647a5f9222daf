/*
 * Flies a companion gem to a target position. On start it plays a sound, switches to an unmasked
 * material and charges the controller. On arrival it plays another sound and despawns both the
 * nested companion gem controller and the controller itself.
 */
using DG.Tweening;
using UnityEngine;

public class ChargeCompanionWithGemAnimation : TweenAnimation
{
	private Vector3 _targetPosition;
	private IGemController _controller;

	public ChargeCompanionWithGemAnimation(IGemController companionGemController, Vector3 targetPosition) : base(AnimationPhase.Despawn)
	{
		_targetPosition = targetPosition;
		_controller = companionGemController;

		// The view is the controller's game object, or null when no controller is given.
		view = companionGemController == null ? null : companionGemController.gameObject;
	}

	public override bool isFireAndForget => true;

	public Vector3 targetPosition => _targetPosition;

	protected override Tween CreateTweenerImpl()
	{
		Tweener tween = view.transform.DOMove(_targetPosition, AnimationDurations.instance.CompanionGemFlyUp)
			.SetEase(Ease.OutSine).OnStart(() =>
			{
				Pools.meta.AddSoundEffect(SoundEffectName.CompanionSoulFlying);
				view.ApplyUnmaskedMaterial();

				_controller.Charge();
			}).OnComplete(() =>
			{
				Pools.meta.AddSoundEffect(SoundEffectName.CompanionGemArrivedAtHud);
				_controller.companionGemController.Despawn();
				_controller.Despawn();
			});

		return tween;
	}
}
