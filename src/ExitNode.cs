/*
 * A timer-type world node with costs and a duration that carries the id of the next world.
 */
using System.Collections.Generic;
using Entitas.CodeGenerator;

public class ExitNode : ITimerNode
{
    public WorldNodeType type { get; set; }
    public string nodeId { get; set; }
    public string zoneId { get; set; }
    public int priority { get; set; }
    public Dictionary<ResourceType, int> costs { get; set; }
    public int duration { get; set; }
    public string nextWorldId;
}
