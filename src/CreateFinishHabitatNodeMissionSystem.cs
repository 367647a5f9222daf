/*
 * Creates a cross-world FinishHabitatNode mission for one habitat upgrade level, reacting whenever
 * a HabitatNodeState component is added to a HabitatNode entity. The constructor fixes that level.
 * Each hook below reads it: the trigger test, the cost lookup, the extra data and the mission id.
 * So one instance of the system covers exactly one level.
 */
using System.Collections.Generic;
using Entitas;

public class CreateFinishHabitatNodeMissionSystem : ACreateMissionSystem
{
  private int _upgradeLevel;

  public CreateFinishHabitatNodeMissionSystem(PlayerState playerState, string worldId, int upgradeLevel) : base(playerState, worldId)
  {
    _upgradeLevel = upgradeLevel;
  }

  public override TriggerOnEvent trigger
  {
    get { return WorldMatcher.HabitatNodeState.OnEntityAdded(); }
  }

  public override IMatcher ensureComponents
  {
    get { return WorldMatcher.HabitatNode; }
  }

  protected override MissionType missionType
  {
    get { return MissionType.FinishHabitatNode; }
  }

  protected override bool isCrossWorldMission
  {
    get { return true; }
  }

  protected override bool ShouldTriggerMission(Entity entity, Pool worldPool)
  {
    // Fires for any node that is not Locked and has reached at least the level below the target.
    // With _upgradeLevel 3, a node at upgrade level 2 or above qualifies.
    return entity.habitatNodeState.nodeState.current != HabitatNodeState.States.Locked &&
    entity.habitatNodeState.nodeState.upgradeLevel >= _upgradeLevel - 1;
  }

  protected override bool MarkMissionAsNew(Entity entity, Pool worldPool)
  {
    // The mission counts as new only when the entity also carries a previous node state.
    return entity.hasPreviousHabitatNodeState;
  }

  protected override string GetWorldNodeIdToObserve(Entity entity, Pool worldPool)
  {
    return entity.habitatNode.instance.nodeId;
  }

  protected override Dictionary<ResourceType, int> GetCosts(Entity entity, Pool worldPool)
  {
    var habitat = entity.habitatConfig.instance;

    // Costs come from the upgrades entry indexed by the target level itself, so upgrades must have
    // more than _upgradeLevel entries.
    return habitat.upgrades[_upgradeLevel].costs;
  }

  protected override Dictionary<string, string> GetAdditionalData(Entity entity, Pool worldPool)
  {
    var additionalData = new Dictionary<string, string>();
    additionalData.Add("upgrade_level", _upgradeLevel.ToString());
    additionalData.Add("companion_family", entity.habitatConfig.instance.companionFamily);
    additionalData.Add("habitatId", entity.habitatNode.instance.habitatId);
    return additionalData;
  }

  protected override string GetMissionId(Entity entity)
  {
    return MissionId(missionType, entity.habitatNode.instance.nodeId, _upgradeLevel);
  }

  public static string MissionId(MissionType type, string habitatNodeId, int habitatUpgradeLevel)
  {
    // The enum name is lower-cased, so FinishHabitatNode for node n5 at level 2 gives
    // mission.finishhabitatnode.n5.2.
    return $"mission.{type.ToString().ToLower()}.{habitatNodeId}.{habitatUpgradeLevel}";
  }
}
