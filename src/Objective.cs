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
		return new ObjectiveResult(outcome, type, score, pool.movesCount.made, pool.movesCount.max, pool.collectCollectables.collect, pool.collectCollectables.collected);
	}
}
