/*
 * Sets up a collect objective. At start, each included type's goal is the number of collectables
 * of that type already on the board, with zero collected. Collectables of any other type lose
 * their Collectable component and their active-area anchor flag. Collectables added later, apart
 * from initial spawns, whose type is not in the goal are stripped the same way.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Entitas.Unity;

public class CollectObjectiveSystem : ISetPool, IInitializeSystem, IReactiveSystem, IEnsureComponents, IExcludeComponents {
	Pool _pool;
	List<CollectableType> _includeCollectables;

	public CollectObjectiveSystem (List<CollectableType> includeCollectables)
	{
		_includeCollectables = includeCollectables;
	}

	public TriggerOnEvent trigger {
		get {
			return Matcher.AllOf(CoreMatcher.Collectable)
				.OnEntityAdded();
		}
	}

	public IMatcher excludeComponents {
		get {
			return CoreMatcher.InitialSpawn;
		}
	}

	public IMatcher ensureComponents {
		get {
			return CoreMatcher.Collectable;
		}
	}

	public void SetPool (Pool pool)
	{
		_pool = pool;
	}

	public void Initialize ()
	{
		Dictionary<CollectableType, int> collect = new Dictionary<CollectableType, int>();
		Dictionary<CollectableType, int> collected = new Dictionary<CollectableType, int>();
		var collectedGems = _pool.GetEntities(CoreMatcher.Collectable);
		foreach (var type in _includeCollectables) {
			// An included type with no pieces on the board gets a goal of zero.
			var amount = collectedGems.Where(e => e.collectable.type == type).Count();
			collect.Add(type, amount);
			collected.Add(type, 0);
		}

		foreach (var collectable in collectedGems)
		{
			var type = collectable.collectable.type;
			if (!_includeCollectables.Contains(collectable.collectable.type))
			{
				MakeUncollectable(collectable);
			}
		}
		_pool.ReplaceCollectCollectables(collect, collected);

	}

	void MakeUncollectable (Entity e)
	{
		e.RemoveCollectable();
		e.isActiveAreaAnchor = false;
	}

	public void Execute (List<Entity> entities)
	{
		var collectGoal = _pool.collectCollectables.collect;
		foreach (var collectab in entities) {
			// This checks the goal stored in the pool rather than the constructor list; after
			// Initialize both hold the same types.
			if (!collectGoal.ContainsKey(collectab.collectable.type))
			{
				MakeUncollectable(collectab);
			}
		}
	}
}
