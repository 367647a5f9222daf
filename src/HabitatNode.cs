/*
 * A world node without timer fields that refers to a habitat by id.
 */
using Entitas.CodeGenerator;

public class HabitatNode : IWorldNode
{
    public WorldNodeType type { get; set; }
    public string nodeId { get; set; }
    public string zoneId { get; set; }
    public int priority { get; set; }
    public string habitatId { get; set; }
}
