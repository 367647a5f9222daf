using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

public class BridgeEndNode
{
    public string nodeId;
    public List<string> bridgeNodeIds;
}

[WorldAttribute]
public class BridgeEndNodeComponent : IComponent
{
    public BridgeEndNode instance;
}

public class BridgeNode : IConnectorNode, ITimerNode, IWorldNode
{
    public WorldNodeType type { get; set; }
    public string nodeId { get; set; }
    public string zoneId { get; set; }
    public int priority { get; set; }
    public Dictionary<ResourceType, int> costs { get; set; }
    public int duration { get; set; }
    public string[] nextNodeIds { get; set; }
}

[WorldAttribute]
public class BridgeNodeComponent : IComponent
{
    public BridgeNode instance;
}
