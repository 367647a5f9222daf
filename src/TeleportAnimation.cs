/*
 * Moves a piece view to a grid cell over the configured teleport duration in the active area move
 * phase, and plays the base sound, unless it is None, when the tween starts.
 */
using Game.Core;
using UnityEngine;
using DG.Tweening;

public class TeleportAnimation : PieceAnimation
{
	private readonly IntVector2 _toPosition;

	public TeleportAnimation(IntVector2 toPosition, IPieceController viewController) : base(
		AnimationPhase.MoveActiveArea)
	{
		this.viewController = viewController;
		_toPosition = toPosition;
	}

	public IntVector2 toPosition
	{
		get { return _toPosition; }
	}

	protected override Tween CreateTweenerImpl()
	{
		var tween = viewController.gameObject.transform.DOMove(new Vector3(_toPosition.x, _toPosition.y),
				AnimationDurations.instance.teleport)
			.OnStart(PlaySound);
		return tween;
	}
}
