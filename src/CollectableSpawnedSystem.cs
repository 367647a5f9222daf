/*
 * Raises the collect goal by one for each collectable of a tracked type that appears after the
 * initial board spawn, so pieces spawned during play also have to be collected.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.Unity;

public class CollectableSpawnedSystem : ISetPool, IReactiveSystem, IEnsureComponents, IExcludeComponents {
	Pool _pool; 

	public TriggerOnEvent trigger {
		get {
			return CoreMatcher.Collectable.OnEntityAdded();
		}
	}

	public IMatcher ensureComponents {
		get {
			return CoreMatcher.Collectable;
		}
	}

	public IMatcher excludeComponents {
		get {
			return CoreMatcher.InitialSpawn;
		}
	}

	public void SetPool (Pool pool)
	{
		_pool = pool;
	}

	public void Execute (List<Entity> entities)
	{
		var currentCollected = _pool.collectCollectables.collected; 
		var toCollect = _pool.collectCollectables.collect;
		bool collectedAnyCollectibles = false;
		foreach (var collectable in entities) {
			CollectableType type = collectable.collectable.type;
			if (toCollect.ContainsKey(type))
			{
				// The goal dictionary is edited in place and the component replaced afterwards; a
				// goal of 5 with two new pieces becomes 7.
				toCollect[type]++;
				collectedAnyCollectibles = true;
			}
		}
		if (collectedAnyCollectibles)
		{
			_pool.ReplaceCollectCollectables(toCollect, currentCollected);
		}
	}
}
