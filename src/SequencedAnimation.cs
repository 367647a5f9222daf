/*
 * Chains child animations into one DOTween sequence that plays them one after another in list
 * order; each child's tween, and its time controller, is built only when this sequence is built.
 */
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// An animation that is a sequence of piece animations
/// </summary>
public class SequencedAnimation : PieceAnimation
{
	private List<ITweenAnimation> _animations;

	public SequencedAnimation(List<ITweenAnimation> animations, AnimationPhase phase) : base(phase)
	{
		_animations = animations;
	}

	public List<ITweenAnimation> animations
	{
		get { return _animations; }
	}

	protected override Tween CreateTweenerImpl()
	{
		Sequence sequence = DOTween.Sequence();
		foreach (var animation in _animations)
		{
			sequence.Append(animation.CreateTweener());
		}

		return sequence;
	}
}
