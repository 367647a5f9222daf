/*
 * World config holding an id, a start node, zone ids, and nodes keyed by string.
 */
using System.Collections.Generic;

public interface IWorldConfig
{
    string worldId { get; set; }
    string startNodeId { get; set; }
    string[] zoneIds { get; set; }

    Dictionary<string, IWorldNode> nodes { get; set; }
}
