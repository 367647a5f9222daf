/*
 * Creates a cross-world UnlockCompanionNode mission when a habitat has been upgraded at least
 * once, pointing at the same-family companion in the next world. The habitat id excluded by the
 * tutorial config is read once in the constructor. ShouldTriggerMission stores the resolved
 * companion in _companionNode, and the getters read it afterwards, so they depend on that call
 * order.
 */
using System.Collections.Generic;
using Entitas;

public class CreateUnlockCompanionNodeByUpgradingHabitatSystem : ACreateMissionSystem
{
  private readonly WorldConfig _nextWorldConfig;
  private readonly string _excludedHabitatId;
  private CompanionNode _companionNode;

  public CreateUnlockCompanionNodeByUpgradingHabitatSystem(PlayerState playerState, string worldId, WorldConfig nextWorldConfig) : base(playerState, worldId)
  {
    _nextWorldConfig = nextWorldConfig;
    _excludedHabitatId = ConfigService.GetConfig<TutorialConfig>().excluded_habitat_for_unlock_companion_mission;
  }

  public override TriggerOnEvent trigger
  {
    get { return WorldMatcher.HabitatNodeState.OnEntityAdded(); }
  }

  public override IMatcher ensureComponents
  {
    get { return WorldMatcher.HabitatConfig; }
  }

  protected override MissionType missionType
  {
    get { return MissionType.UnlockCompanionNode; }
  }

  protected override bool isCrossWorldMission
  {
    get { return true; }
  }

  protected override bool MarkMissionAsNew(Entity entity, Pool worldPool)
  {
    return true;
  }

  protected override Dictionary<ResourceType, int> GetCosts(Entity entity, Pool worldPool)
  {
    return new Dictionary<ResourceType, int>();
  }

  protected override bool ShouldTriggerMission(Entity entity, Pool worldPool)
  {
    // A habitat still at upgrade level 0 never triggers; any level from 1 up goes on to the checks
    // below.
    if (entity.habitatNodeState.nodeState.upgradeLevel == 0)
    {
      return false;
    }

    if (entity.habitatNode.instance.habitatId == _excludedHabitatId)
    {
      return false;
    }

    // The family comes from the habitat config rather than from a companion.
    _companionNode = _nextWorldConfig.GetCompanionOfTheSameFamilyInNextWorld(entity.habitatConfig.instance.companionFamily);

    if (_companionNode == null)
    {
      return false;
    }

    // A missing saved state is treated like Locked, and any other saved state blocks the mission.
    if (!playerState.companionNodeStates.ContainsKey(_companionNode.nodeId))
    {
      return true;
    }

    return playerState.companionNodeStates[_companionNode.nodeId].current == TimerNodeState.States.Locked;
  }

  protected override string GetWorldNodeIdToObserve(Entity entity, Pool worldPool)
  {
    return _companionNode == null ? string.Empty : _companionNode.nodeId;
  }

  protected override string GetWorldIdToObserve(Entity entity, Pool worldPool)
  {
    return _nextWorldConfig.worldId;
  }

  protected override Dictionary<string, string> GetAdditionalData(Entity entity, Pool worldPool)
  {
    var additionalData = new Dictionary<string, string>();
    additionalData.Add("companion", _companionNode.companion.ToString());
    return additionalData;
  }
}
