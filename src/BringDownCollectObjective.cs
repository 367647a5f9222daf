/*
 * Holds the settings of a bring-down objective: the move limit, how many bring-down items must be
 * collected, and spawn limits and columns. GetCollectablesToCollect turns the target into a
 * one-entry dictionary keyed by CollectableType.BringDown.
 */
using System.Collections.Generic;

public class BringDownCollectObjective : Objective
{
    public int moves;
    public int amountToCollect;
    public float spawnProbability;
    public int atLeast;
    public int atMost;
    public int[] spawnableColumns;
    public int[] validOutColumns;

    public BringDownCollectObjective()
    {
        type = ObjectiveType.BringDown;
    }

    public Dictionary<CollectableType, int> GetCollectablesToCollect()
    {
        var dic = new Dictionary<CollectableType, int>();
        dic.Add(CollectableType.BringDown, amountToCollect);
        return dic;
    }
}
