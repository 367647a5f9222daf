/*
 * Runs a bring-down objective. At start it sets the goal to the given number of BringDown
 * collectables with zero collected, and removes the Collectable component from every existing
 * collectable that isn't BringDown. After that, each batch of newly collected collectables adds to
 * the count, and the game is won once the goal is met.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.Unity;

public class BringDownObjectiveSystem : ISetPool, IInitializeSystem, IReactiveSystem, IReactiveExecuteSystem {
	private Pool _pool;
	private readonly int _amountToCollect;

	public BringDownObjectiveSystem (int amountToCollect)
	{
		_amountToCollect = amountToCollect;
	}

	public TriggerOnEvent trigger {
		get {
			return Matcher.AllOf(CoreMatcher.Collectable, CoreMatcher.Collected)
				.OnEntityAdded();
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
		collect.Add(CollectableType.BringDown, _amountToCollect);
		collected.Add(CollectableType.BringDown, 0);
		_pool.ReplaceCollectCollectables(collect, collected);
		foreach( var collectable in _pool.GetEntities(Matcher.AllOf(CoreMatcher.Collectable).NoneOf(CoreMatcher.BringDown)))
		{
			collectable.RemoveCollectable();
		}
	}

	public void Execute (List<Entity> entities)
	{
		// The whole batch is added in one call, so three pieces collected in one step count as
		// three.
		_pool.AddCollectedCollectables(CollectableType.BringDown, entities.Count);	
		if (_pool.DidCollectAllCollectables())
		{
			_pool.SetGameOver(Outcome.Won);
		}
	}
		
}
