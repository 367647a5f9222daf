/*
 * Builds the end-of-level result from the pool: the score only when the level was won, the move
 * counts, and the collect goal and progress when the pool has them, otherwise null.
 */
using System.Collections.Generic;
using Entitas;

public class Objective {
	public ObjectiveType type;
	public Objective ()
	{
		
	}

	public ObjectiveResult GetObjectiveResult (Pool pool, Outcome outcome)
	{
		int score = 0;
		if (outcome == Outcome.Won)
		{
			score = pool.score.value;
		}
		Dictionary<CollectableType, int> collect = null;
		Dictionary<CollectableType, int> collected = null;
		if (pool.hasCollectCollectables)
		{
			collect = pool.collectCollectables.collect;
			collected = pool.collectCollectables.collected;
		}
		return new ObjectiveResult(outcome, type, score, pool.movesCount.made, pool.movesCount.max, collect, collected);
	}
}
