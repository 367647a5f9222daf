/*
 * Mission kind list that includes two unlock kinds MissionType lacks, so shared names after the
 * first have different numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

public enum MissionType_V0
{
    FinishCompanionNode,
    UnlockHabitatNode,
    FinishHabitatNode,
    UnlockCompanionNode,
    FinishBridgeNode,
    UnlockExitNode,
    FinishExitNode,
    WinLevelNodesWithResource
}
