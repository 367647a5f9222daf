/*
 * A level on the world map, read from the world config: the level it plays, the rewards it gives
 * when won for the first time and the nodes that winning it unlocks.
 */
using System.Collections.Generic;

public class LevelNode : IWorldNode, IConnectorNode
{
    public WorldNodeType type { get; set; }
    public string nodeId { get; set; }
    public string zoneId { get; set; }
    public int priority { get; set; }
    public string levelId { get; set; }
    public bool hasBoss { get; set; }
    public Dictionary<ResourceType, int> rewards { get; set; }
    public string[] nextNodeIds { get; set; }

    /// <summary>
    /// The stage is the letter that ends the node id: "w1_12a" is stage 0, "w1_12b" stage 1 and
    /// "w1_12c" stage 2. An id without a closing letter is stage 0.
    /// </summary>
    public int GetStage()
    {
        char last = nodeId[nodeId.Length - 1];
        return char.IsLetter(last) ? char.ToLowerInvariant(last) - 'a' : 0;
    }
}
