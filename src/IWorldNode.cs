/// <summary>
/// World map node with a type, an id, a zone id and an integer priority.
/// </summary>
public interface IWorldNode
{
    WorldNodeType type { get; set; }
    string nodeId { get; set; }
    string zoneId { get; set; }
    int priority { get; set; }
}
