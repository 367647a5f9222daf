using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

public enum MissionType
{
    FinishCompanionNode,
    FinishHabitatNode,
    UnlockCompanionNode,
    FinishBridgeNode,
    FinishExitNode,
    WinLevelNodesWithResource,
    // Kept by the unlock-mission systems; appended so saved numbers of the types above stay.
    UnlockHabitatNode,
    UnlockExitNode
}
