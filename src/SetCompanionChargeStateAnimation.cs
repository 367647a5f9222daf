using System;
using DG.Tweening;
using Entitas;
using UnityEngine.Assertions;

/// <summary>
/// Sets or clears the charging flag on each companion entity whose type is in the given list, in a
/// callback at time zero of an otherwise empty sequence, and reports itself as fire-and-forget. The
/// phase is charge or decharge to match the flag.
/// </summary>
public class SetCompanionChargeStateAnimation : TweenAnimation
{
	private bool _shouldCharge;
	private Pool _pool;
	private CompanionType[] _affectedCompanions;

	public SetCompanionChargeStateAnimation(bool shouldCharge, CompanionType[] affectedCompanions, Pool pool)
		: base(shouldCharge ? AnimationPhase.CompanionCharge : AnimationPhase.CompanionDecharge)
	{
		_shouldCharge = shouldCharge;
		_pool = pool;
		_affectedCompanions = affectedCompanions;
	}

	public override bool isFireAndForget
	{
		get { return true; }
	}

	protected override Tween CreateTweenerImpl()
	{
		Sequence sequence = DOTween.Sequence();
		sequence.InsertCallback(0, () =>
		{
			Entity[] state = _pool.GetEntities(Matcher.AllOf(
				CoreMatcher.CompanionState, CoreMatcher.Companion));
			foreach (var entity in state)
			{
				bool Predicate(CompanionType t)
				{
					return entity.companion.type == t;
				}

				// FindIndex returns -1 when none of the listed types matches this entity; the flag
				// is written only when it differs, so entities already in the wanted state get no
				// write.
				if (Array.FindIndex(_affectedCompanions, Predicate) != -1)
				{
					if (entity.isCompanionCharging != _shouldCharge)
					{
						entity.isCompanionCharging = _shouldCharge;
					}
				}
			}
		});
		return sequence;
	}
}
