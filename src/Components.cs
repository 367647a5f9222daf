/*
 * Declares the data for bridge nodes and the bridge end nodes they lead to, and wraps each in a
 * world-pool component so that an entity can carry one instance.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DesignData;
using Entitas;
using Entitas.CodeGenerator;
using Substance.Game;
using UnityEngine;
using Alsanor.MissionSystem;
using Alsanor.UnityFramework.Storage;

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
    /// <summary>
    /// These are the amounts that CanBeFinishedWithResources compares against the meta pool's
    /// resources; every entry must be covered.
    /// </summary>
    public Dictionary<ResourceType, int> costs { get; set; }
    public int duration { get; set; }
    public string[] nextNodeIds { get; set; }
}

[WorldAttribute]
public class BridgeNodeComponent : IComponent
{
    public BridgeNode instance;
}
