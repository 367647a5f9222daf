/*
 * Defers damage on bombs: a damaged Bomb or SuperBomb that has Health and is not being destroyed
 * is flagged to take damage in the next round.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class BombActivatedSystem : IReactiveSystem, IEnsureComponents, IExcludeComponents {

	public TriggerOnEvent trigger { get { return CoreMatcher.Damaged.OnEntityAdded(); } }

	public IMatcher excludeComponents {
		get { return CoreMatcher.Destroy; }
	}

	public IMatcher ensureComponents {
		get { return Matcher.AllOf(CoreMatcher.Health, CoreMatcher.Damaged).AnyOf(CoreMatcher.Bomb, CoreMatcher.SuperBomb); }
	}

	public void Execute(List<Entity> entities) {
		foreach (Entity entity in entities) {
			entity.isDamagedInNextRound = true;
		}
	}
}
