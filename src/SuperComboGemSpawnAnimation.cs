/*
 * Builds a sequence that places a combo supergem view at the top-left screen corner, spawns it,
 * despawns the piece it replaces, flies it to the target cell and lands it. When the sequence
 * starts it lowers the pool's displayed moves count modifier by one; the fly tween plays the base
 * sound when it ends.
 */
using DG.Tweening;
using Entitas;
using Game.Core;
using Game.Core.Audio;
using UnityEngine;
using UnityEngine.Assertions;
using Alsanor.UIAutomation.PuzzleEngine;

public class SuperComboGemSpawnAnimation : PieceAnimation
{
	private Pool _pool;
	private IntVector2 _targetPosition;
	private IPieceController _replacedEntityController;

	public SuperComboGemSpawnAnimation(Pool corePool, IntVector2 targetPosition, Entity replacedEntity,
		IPieceController controller) : base(AnimationPhase.Trickle)
	{
		_pool = corePool;
		_targetPosition = targetPosition;
		// The replaced entity's view controller is read here at construction, so later changes to
		// that entity do not change which view is despawned.
		_replacedEntityController = replacedEntity.pieceViewController.viewController;
		viewController = controller;
	}

	protected override Tween CreateTweenerImpl()
	{
		var comboController = (ISuperGemComboController) viewController;
		Camera camera = Camera.main;
		// Screen point (0, Screen.height) is the top-left corner; z is set to 0 so the gem starts
		// in the board plane.
		Vector3 topLeftWorldPoint = camera.ScreenToWorldPoint(new Vector3(0, Screen.height));
		comboController.gameObject.transform.position = new Vector3(topLeftWorldPoint.x, topLeftWorldPoint.y, 0f);

		PieceControllerExtension.ApplyUnmaskedMaterial(comboController.gameObject);
		Tween moveToTargetPositionTween = comboController.gameObject.transform
			.DOMove(new Vector3(_targetPosition.x, _targetPosition.y, 0f),
				AnimationDurations.instance.comboSupergemSpawnDuration)
			.SetEase(Ease.OutSine)
			.OnComplete(PlaySound);

		return DOTween.Sequence()
			.OnStart(SubtractMove)
			.AppendCallback(comboController.Spawn)
			.AppendCallback(_replacedEntityController.Despawn)
			.Append(moveToTargetPositionTween)
			.AppendCallback(comboController.Land);
	}

	private void SubtractMove()
	{
		if (!_pool.hasMovesCountDisplayModifier)
		{
			_pool.SetMovesCountDisplayModifier(0);
		}

		var modifier = _pool.movesCountDisplayModifier.delta;
		// A missing modifier is first set to 0, so the first spawn stores -1 and a second one
		// stores -2.
		_pool.ReplaceMovesCountDisplayModifier(--modifier);
	}
}
