/*
 * At time 0 the tween switches every companion-state entity in the core pool to the Party state.
 */
using DG.Tweening;
using Entitas;
using UnityEngine;

public class CompanionPartyAnimation : TweenAnimation
{
	private Pool _corePool;

	public CompanionPartyAnimation(Pool corePool) : base(AnimationPhase.CompanionParty)
	{
		_corePool = corePool;
	}

	protected override Tween CreateTweenerImpl()
	{
		Sequence sequence = DOTween.Sequence();

		sequence.InsertCallback(0, () =>
		{
			Entity[] entities = _corePool.GetEntities(CoreMatcher.CompanionState);

			foreach (var entity in entities)
			{
				// Entities already in Party are skipped, so their component is not replaced again.
				if (entity.companionState.state != CompanionState.Party)
				{
					entity.ReplaceCompanionState(CompanionState.Party);
				}
			}
		});

		return sequence;
	}
}
