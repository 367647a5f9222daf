/*
 * Moves a piece view to its new grid cell over the configured shuffle duration; when the tween
 * starts it loads the slow action message screen and shows the shuffle text on it.
 */
using Game.Core;
using UnityEngine;
using UnityEngine.Assertions;
using DG.Tweening;
using Game.PuzzleScreen.Core.CoreGameScreen;

public class ShuffleAnimation : PieceAnimation
{
	private readonly IntVector2 _toPosition;

	public ShuffleAnimation(IntVector2 toPosition, IPieceController viewController)
		: base(AnimationPhase.Shuffle)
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
			AnimationDurations.instance.shuffle).OnStart(() =>
		{
			// The loaded controller is cast directly, so if that screen has a different controller
			// type the cast throws InvalidCastException.
			var messageController = (CoreGameActionMessageController) UIScreenLoader.Load(
				"Generated/UIScreens/CoreGameSlowActionMessageText");
			messageController.SetMessage(Localization.coreShuffleMessage);
		});
		return tween;
	}
}
