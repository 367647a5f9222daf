/*
 * Passes movement to the super gem eater controller: the sequence holds a single callback that
 * calls Move with the direction string, in the item lover move phase.
 */
using DG.Tweening;
using UnityEngine;

public class MoveSuperGemEaterAnimation : TweenAnimation
{
	private readonly ISuperGemEaterController _viewController;
	private readonly IntVector2 _toPosition;
	private string _direction;

	public MoveSuperGemEaterAnimation(IntVector2 toPosition, ISuperGemEaterController viewController, string direction) : base(AnimationPhase.MoveItemLover)
	{
		_viewController = viewController;
		_toPosition = toPosition;
		_direction = direction;
	}

	/// <summary>
	/// The destination cell is exposed for callers; the controller's Move receives only the
	/// direction.
	/// </summary>
	public IntVector2 toPosition => _toPosition;

	protected override Tween CreateTweenerImpl()
	{
		Vector3 moveTo = new Vector3(_toPosition.x, _toPosition.y);

		Transform transform = _viewController.gameObject.transform;

		Sequence sequence = DOTween.Sequence();

		sequence.AppendCallback(() => { _viewController.Move(_direction); });

		return sequence;
	}
}
