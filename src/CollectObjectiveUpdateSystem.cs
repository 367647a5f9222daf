/*
 * When a collectable is flagged for destruction, counts it if its type is in the goal and marks it
 * collected, then declares the game won once every goal is met.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.Unity;

public class CollectObjectiveUpdateSystem : ISetPool, IReactiveSystem {
	Pool _pool;

	public TriggerOnEvent trigger {
		get {
			return Matcher.AllOf(CoreMatcher.Collectable, CoreMatcher.Destroy)
				.OnEntityAdded();
		}
	}

	public void SetPool (Pool pool)
	{
		_pool = pool;
	}

	public void Execute (List<Entity> entities)
	{
		UpdateCollected(entities);
		if (DidCollectAll())
		{
			_pool.ReplaceGameOver(Outcome.Won);
		}
	}

	void UpdateCollected (List<Entity> entities)
	{
		// The pool's dictionary is changed in place, and the Replace below sets the component
		// again so its change is signalled.
		var currentCollected = _pool.collectCollectables.collected;
		var toCollect = _pool.collectCollectables.collect;
		bool collectedAnyCollectibles = false;
		foreach (var collectable in entities) {
			CollectableType type = collectable.collectable.type;
			// Types outside the goal are destroyed without being counted or marked collected.
			if (currentCollected.ContainsKey(type))
			{
				currentCollected[type]++;
				collectable.isCollected = true;
				collectedAnyCollectibles = true;
			}
		}
		if (collectedAnyCollectibles)
		{
			_pool.ReplaceCollectCollectables(_pool.collectCollectables.collect, currentCollected);
		}
	}

	bool DidCollectAll ()
	{
		return _pool.DidCollectAllCollectables();
	}
}
