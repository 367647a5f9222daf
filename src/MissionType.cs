/*
 * Mission kinds for world nodes, plus winning level nodes with a resource.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

public enum MissionType
{
    FinishCompanionNode,
    FinishHabitatNode,
    UnlockCompanionNode,
    FinishBridgeNode,
    FinishExitNode,
    WinLevelNodesWithResource
}
