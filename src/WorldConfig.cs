/*
 * Plain settable data describing one world: its id, start node, zones and nodes keyed by string.
 */
using System.Collections.Generic;

public class WorldConfig : IConfig, IWorldConfig
{
	public string worldId { get; set; }
	public string startNodeId { get; set; }
	public string[] zoneIds { get; set; }
	public Dictionary<string, IWorldNode> nodes { get; set; }
}
