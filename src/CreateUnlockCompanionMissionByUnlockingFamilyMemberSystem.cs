/*
 * Creates a cross-world UnlockCompanionNode mission when a companion node's timer finishes,
 * pointing at the companion of the same family in the next world. ShouldTriggerMission resolves
 * that companion from the next world's config and stores it in _companionNode.
 * GetWorldNodeIdToObserve and GetAdditionalData then read that field, so they depend on being
 * called after a passing trigger test for the same entity.
 */
using System.Collections.Generic;
using Entitas;

public class CreateUnlockCompanionMissionByUnlockingFamilyMemberSystem : ACreateMissionSystem
{
  private readonly WorldConfig _nextWorldConfig;
  /// <summary>
  /// This field is shared between the trigger test and the getters, and it is overwritten on each
  /// test that gets past the level check.
  /// </summary>
  private CompanionNode _companionNode;

  public CreateUnlockCompanionMissionByUnlockingFamilyMemberSystem(PlayerState playerState, string worldId, WorldConfig nextWorldConfig) : base(playerState, worldId)
  {
    _nextWorldConfig = nextWorldConfig;
  }

  public override TriggerOnEvent trigger
  {
    get { return WorldMatcher.TimerNodeState.OnEntityAdded(); }
  }

  public override IMatcher ensureComponents
  {
    get { return WorldMatcher.CompanionNode; }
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
    if (entity.timerNodeState.nodeState.current != TimerNodeState.States.Finished)
    {
      return false;
    }

    if (entity.companionNode.instance.companion.Level() == 1)
    {
      // level one companions will be handled by CreateUnlockCompanionOfLevelOneMissionSystem
      return false;
    }

    var furFamily = entity.companionNode.instance.companion.GetCompanionFamily();
    _companionNode = _nextWorldConfig.GetCompanionOfTheSameFamilyInNextWorld(furFamily);

    if (_companionNode == null)
    {
      return false;
    }

    // A next-world node the player has no saved state for counts as still locked, so the mission
    // is created; otherwise only a Locked state triggers it.
    if (!playerState.companionNodeStates.ContainsKey(_companionNode.nodeId))
    {
      return true;
    }

    return playerState.companionNodeStates[_companionNode.nodeId].current == TimerNodeState.States.Locked;
  }

  protected override string GetWorldNodeIdToObserve(Entity entity, Pool worldPool)
  {
    return _companionNode.nodeId;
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
