/// <summary>
/// World map node that links its own id to the ids of its next nodes.
/// </summary>
public interface IConnectorNode
{
    string nodeId { get; set; }
    string[] nextNodeIds { get; set; }
}
