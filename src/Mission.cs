/*
 * A goal shown in the world map's mission slider: which world and node it watches, what it asks
 * for and data for its panel (e.g. "habitatId", "upgrade_level", "companion"). Cross-world missions
 * are saved in the player state as JSON, with the type as its number.
 */
using System.Collections.Generic;
using System.Linq;

public class Mission
{
    public string id;
    public string observedWorldId;
    public string observedWorldNodeId;
    public MissionType type;
    public Dictionary<ResourceType, int> costs;
    public Dictionary<string, string> additionalData;

    public Mission()
    { }

    public Mission(string id, string observedWorldId, string observedWorldNodeId, MissionType type, Dictionary<ResourceType, int> costs, Dictionary<string, string> additionalData)
    {
        this.id = id;
        this.observedWorldId = observedWorldId;
        this.observedWorldNodeId = observedWorldNodeId;
        this.type = type;
        this.costs = costs;
        this.additionalData = additionalData;
    }

    public override string ToString()
    {
        var costText = costs == null ? string.Empty : string.Join(", ", costs.Select(kv => kv.Key + ": " + kv.Value));
        return string.Format("{0} ({1}, node {2} in {3}, costs [{4}])", id, type, observedWorldNodeId, observedWorldId, costText);
    }
}
