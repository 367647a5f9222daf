/*
 * Holds the synchronized part of the player state, serialized as JSON from its public fields.
 * Lists and dictionaries start empty, while the arrays start null. A fresh instance from
 * ResetPlayerState or the load fallback therefore has null finishedWorldIds and companions.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class SynchronizedPlayerState : IPartialPlayerState
{
    /// <summary>
    /// PlayerStateService saves with a literal 1 rather than reading this constant.
    /// </summary>
    [JsonIgnore] public const int FORMATVERSION = 1;

    public int synchronizedValidatedEconomyVersion;
    public string[] finishedWorldIds;
    public int hardCurrencySpent;
    public float USCentsSpent;
    public Dictionary<ResourceType, int> resources = new Dictionary<ResourceType, int>();
    public CompanionType[] companions;
    public int maxLives;
    public float scoreBonus;
    public int additionalMoves;
    public List<Mission> crossWorldMissions = new List<Mission>();
    public List<string> finishedMissions = new List<string>();

    // Gameplay nodes
    public Dictionary<string, LevelNodeState> levelNodeStates = new Dictionary<string, LevelNodeState>();
    public Dictionary<string, TimerNodeState> companionNodeStates = new Dictionary<string, TimerNodeState>();
    public Dictionary<string, HabitatNodeState> habitatNodeStates = new Dictionary<string, HabitatNodeState>();
    public Dictionary<string, TimerNodeState> bridgeNodeStates = new Dictionary<string, TimerNodeState>();
    public Dictionary<string, TimerNodeState> exitNodeStates = new Dictionary<string, TimerNodeState>();
}
