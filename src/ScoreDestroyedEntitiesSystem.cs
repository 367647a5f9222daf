/*
 * Adds score events when entities are marked for destruction. Each destroyed collectable adds one
 * collect event. The loop also notes which kinds of target were hit in this batch: static
 * blockers, trickleable blockers or item lovers. For each kind that was hit, the pool is searched,
 * and if every entity of that kind carries the destroy flag, an AllBlockersRemoved event is added.
 * So one batch can add up to three such events.
 */
using Entitas;
using System.Collections.Generic;
using NLog;

public class ScoreDestroyedEntitiesSystem : IReactiveSystem, ISetPool {
	Pool _pool;

	public TriggerOnEvent trigger { get { return CoreMatcher.Destroy.OnEntityAdded (); } }
	public void SetPool (Pool pool) {
		_pool = pool;
	}

	public void Execute (List<Entity> entities) {
		bool anyStaticBlockerDestroyed = false;
		bool anyMovableBlockerDestroyed = false;
		bool anyItemLoverDestroyed = false;
		foreach (var e in entities) {
			var scoreEvent = ScoreEventForEntity (e);
			if (scoreEvent != null) {
				_pool.AddScoreEvent (scoreEvent);
			}
			if (e.isBlocker && !e.isTrickleable) {
				anyStaticBlockerDestroyed = true;
			}
			if (e.isBlocker && e.isTrickleable) {
				anyMovableBlockerDestroyed = true;
			}
			if (e.isItemLover) {
				anyItemLoverDestroyed = true;
			}
		}
		// Checking the flag first avoids a pool query for kinds that no entity in this batch
		// belongs to.
		if(anyStaticBlockerDestroyed && AllStaticBlockersDestroyed()) {
			_pool.AddScoreEvent (new ScoreEvent (ScoreEventType.AllBlockersRemoved, 0));
		}
		if (anyMovableBlockerDestroyed && AllMovableBlockersDestroyed ()) {
			_pool.AddScoreEvent (new ScoreEvent (ScoreEventType.AllBlockersRemoved, 0));
		}
		if (anyItemLoverDestroyed && AllItemLoversDestroyed()) {
			_pool.AddScoreEvent (new ScoreEvent (ScoreEventType.AllBlockersRemoved, 0));
		}
	}

	bool AllStaticBlockersDestroyed () {
		var matcher = Matcher.AllOf (CoreMatcher.Blocker).NoneOf (CoreMatcher.Trickleable);
		return AreAllDestroyed (matcher);
	}

	bool AllMovableBlockersDestroyed () {
		var matcher = Matcher.AllOf (CoreMatcher.Blocker, CoreMatcher.Trickleable);
		return AreAllDestroyed (matcher);
	}

	bool AllItemLoversDestroyed () {
		var matcher = CoreMatcher.ItemLover;
		return AreAllDestroyed (matcher);
	}

	/// <summary>
	/// The test passes when no entities match, and fails on the first matching entity whose
	/// flagDestroy is false.
	/// </summary>
	bool AreAllDestroyed (IMatcher matcher) {
		var entities = _pool.GetEntities (matcher);
		foreach (var entity in entities) {
			if (!entity.flagDestroy) {
				return false;
			}
		}
		return true;
	}

	ScoreEvent ScoreEventForEntity (Entity e) {
		if (e.hasCollectable) {
			return new ScoreEvent (ScoreEventType.CollectCollectable, 0);
		}
		return null;
	}
}
