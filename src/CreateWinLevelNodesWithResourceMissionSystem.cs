/*
 * Turns the addition of a level node state on a level node entity into a mission for this world,
 * once a node with a boss is in the Won state. Because the mission id is built only from the
 * mission type and worldId, every boss node won in one world maps to the same id.
 */
using System.Collections.Generic;
using Entitas;

public class CreateWinLevelNodesWithResourceMissionSystem : ACreateMissionSystem {

    public CreateWinLevelNodesWithResourceMissionSystem(PlayerState playerState, string worldId) : base(playerState, worldId) {}

    public override TriggerOnEvent trigger { get { return WorldMatcher.LevelNodeState.OnEntityAdded(); } }
    public override IMatcher ensureComponents { get { return WorldMatcher.LevelNode; } }

    protected override MissionType missionType { get { return MissionType.WinLevelNodesWithResource; } }
    protected override bool isCrossWorldMission { get { return false; } }

    /// <summary>
    /// A boss node in any state other than Won, or a node without a boss, gives no mission.
    /// </summary>
    protected override bool ShouldTriggerMission(Entity entity, Pool worldPool) { return (entity.levelNode.instance.hasBoss && entity.levelNodeState.nodeState.current == LevelNodeState.States.Won); }
    /// <summary>
    /// The mission is marked new only when the entity also has a previous level node state.
    /// </summary>
    protected override bool MarkMissionAsNew(Entity entity, Pool worldPool) { return entity.hasPreviousLevelNodeState; }
    /// <summary>
    /// For a worldId of "w1", this gives "mission.winlevelnodeswithresource.w1".
    /// </summary>
    protected override string GetMissionId(Entity entity) { return string.Format("mission.{0}.{1}", missionType.ToString().ToLower(), worldId); }
    protected override string GetWorldNodeIdToObserve(Entity entity, Pool worldPool) { return entity.levelNode.instance.nodeId; }
    protected override Dictionary<ResourceType, int> GetCosts(Entity entity, Pool worldPool) { return new Dictionary<ResourceType, int>(); }
    /// <summary>
    /// No additional data is sent, and this returns null rather than an empty dictionary as
    /// GetCosts does.
    /// </summary>
    protected override Dictionary<string, string> GetAdditionalData(Entity entity, Pool worldPool) { return null; }
}
