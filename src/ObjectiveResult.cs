/*
 * Holds a level's final outcome, objective type, score, moves and collect dictionaries. The
 * dictionaries are stored as passed, so they can be null and are the same objects the pool held.
 */
using System.Collections.Generic;

public class ObjectiveResult {
	public int movesMax;
	public int movesMade;
	public readonly Outcome outcome;
	public readonly ObjectiveType type;
	public readonly int score;
	public readonly Dictionary<CollectableType, int> itemsToCollect;
	public readonly Dictionary<CollectableType, int> itemsCollected;
	public ObjectiveResult (Outcome outcome, ObjectiveType type, int score, int movesMade, int movesMax, Dictionary<CollectableType, int> itemsToCollect, Dictionary<CollectableType, int> itemsCollected)
	{
		this.outcome = outcome;
		this.type = type;
		this.score = score;
		this.movesMade = movesMade;
		this.movesMax = movesMax;
		this.itemsToCollect = itemsToCollect;
		this.itemsCollected = itemsCollected;
	}
}
