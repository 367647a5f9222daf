/*
 * Turns damage events into score events.
 */
using Entitas;
using System.Collections.Generic;

public class ScoreDamagesSystem : IReactiveSystem, ISetPool {
	Pool _pool;

	public TriggerOnEvent trigger { get { return CoreMatcher.Damaged.OnEntityAdded (); } }
	public void SetPool (Pool pool) {
		_pool = pool;
	}

	/// <summary>
	/// Each entity that gains Damaged adds at most one event to the pool.
	/// </summary>
	public void Execute (List<Entity> entities) {
		foreach (var e in entities) {
			var scoreEvent = ScoreEventForEntity (e);
			if (scoreEvent != null) {
				_pool.AddScoreEvent (scoreEvent);
			}
		}

	}

	/// <summary>
	/// The first matching branch wins: a blocker, split by whether it is trickleable, comes before
	/// an item lover, which comes before a companion gem. Unit count is always 0.
	/// </summary>
	ScoreEvent ScoreEventForEntity (Entity entity) {
		if (entity.isBlocker) {
			if (entity.isTrickleable) {
				return new ScoreEvent (ScoreEventType.DamageMovableBlocker, 0);
			} else {
				return new ScoreEvent (ScoreEventType.DamageStaticBlocker, 0);
			}
		} else if (entity.isItemLover) {
			return new ScoreEvent (ScoreEventType.DamageItemLover, 0);
		} else if (entity.hasCompanionGem) {
			return new ScoreEvent (ScoreEventType.TriggerCompanion, 0);
		} else {
			return null;
		}
	}
}
