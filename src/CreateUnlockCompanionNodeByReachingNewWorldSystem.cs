/*
 * Turns the addition of a timer node state on a world entity that also has a companion node into a
 * cross-world mission to unlock that companion. The trigger and ensureComponents matchers pick the
 * entities, and the overrides give the base mission system each piece of the mission.
 */
using System.Collections.Generic;
using Entitas;

public class CreateUnlockCompanionNodeByReachingNewWorldSystem : ACreateMissionSystem {

    public CreateUnlockCompanionNodeByReachingNewWorldSystem(PlayerState playerState, string worldId) : base(playerState, worldId) {}

    public override TriggerOnEvent trigger { get { return WorldMatcher.TimerNodeState.OnEntityAdded(); } }
    public override IMatcher ensureComponents { get { return WorldMatcher.CompanionNode; } }

    protected override MissionType missionType { get { return MissionType.UnlockCompanionNode; } }
    protected override bool isCrossWorldMission { get { return true; } }

    /// <summary>
    /// A mission is made only for companions above level one, so a level-1 companion gives no
    /// mission.
    /// </summary>
    protected override bool ShouldTriggerMission(Entity entity, Pool worldPool) { return entity.companionNode.instance.companion.Level() > 1; }
    protected override bool MarkMissionAsNew(Entity entity, Pool worldPool) { return true; }
    protected override string GetWorldNodeIdToObserve(Entity entity, Pool worldPool) { return entity.companionNode.instance.nodeId; }
    /// <summary>
    /// There are no costs, but an empty dictionary is returned rather than null.
    /// </summary>
    protected override Dictionary<ResourceType, int> GetCosts(Entity entity, Pool worldPool) { return new Dictionary<ResourceType, int>(); }
    /// <summary>
    /// The companion's string form is stored under the "companion" key.
    /// </summary>
    protected override Dictionary<string, string> GetAdditionalData(Entity entity, Pool worldPool) { return new Dictionary<string, string> {
        { "companion", entity.companionNode.instance.companion.ToString() }
    }; }
}
