/*
 * Creates a cross-world UnlockCompanionNode mission when a companion node's timer finishes,
 * pointing at another level-one companion in the same world that is still Locked or Unlocked. It
 * never fires in the first available world, whose id is resolved once at construction. No result
 * is cached. The trigger test and each getter call GetNextLevelOneCompanion again and rely on it
 * returning the same entity each time.
 */
using System.Collections.Generic;
using Entitas;

public class CreateUnlockCompanionOfLevelOneMissionSystem : ACreateMissionSystem
{
  private string _firstWorldId;

  public CreateUnlockCompanionOfLevelOneMissionSystem(PlayerState playerState, string worldId) : base(playerState, worldId)
  {
    StoreFirstWorldId();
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

  protected override bool ShouldTriggerMission(Entity entity, Pool worldPool)
  {
    if (worldId == _firstWorldId)
    {
      // just in case it is triggered in the first world
      return false;
    }

    if (entity.timerNodeState.nodeState.current != TimerNodeState.States.Finished)
    {
      return false;
    }

    // The finishing companion itself is excluded, so the mission needs a different level-one
    // companion.
    var nextCompanionNode = GetNextLevelOneCompanion(entity.companionNode.instance.nodeId);
    return nextCompanionNode != null;
  }

  protected override bool MarkMissionAsNew(Entity entity, Pool worldPool)
  {
    return true;
  }

  protected override string GetWorldNodeIdToObserve(Entity entity, Pool worldPool)
  {
    Entity nextCompanionNode = GetNextLevelOneCompanion(entity.companionNode.instance.nodeId);
    return nextCompanionNode.companionNode.instance.nodeId;
  }

  protected override Dictionary<ResourceType, int> GetCosts(Entity entity, Pool worldPool)
  {
    return new Dictionary<ResourceType, int>();
  }

  protected override Dictionary<string, string> GetAdditionalData(Entity entity, Pool worldPool)
  {
    var nextCompanionNode = GetNextLevelOneCompanion(entity.companionNode.instance.nodeId);

    var additionalData = new Dictionary<string, string>();
    additionalData.Add("companion", nextCompanionNode.companionNode.instance.companion.ToString());
    return additionalData;
  }

  private void StoreFirstWorldId()
  {
    var worldUnlocks = ConfigService.GetConfig<WorldUnlocksConfig>();
    var availableWorldsIds = worldUnlocks.GetAvailableWorlds(false);
    // The entry at index 0 of GetAvailableWorlds(false) is stored as the first world id.
    _firstWorldId = availableWorldsIds[0];
  }

  /// <summary>
  /// Locked and Unlocked both count as still in capture; Finished or any other state does not.
  /// </summary>
  private static bool IsCompanionStillInCapture(Entity companionEntity)
  {
    return companionEntity.timerNodeState.nodeState.current == TimerNodeState.States.Locked ||
    companionEntity.timerNodeState.nodeState.current == TimerNodeState.States.Unlocked;
  }

  /// <summary>
  /// Scans the world pool's companion timer nodes in group order and returns the first one that is
  /// not the excluded node, has level 1 and is still in capture, or null if none does. For example,
  /// take finished node A, a Locked level-2 node B and an Unlocked level-1 node C. B is skipped for
  /// its level, and C is returned.
  /// </summary>
  private Entity GetNextLevelOneCompanion(string excludeCompanionNodeId)
  {
    Entity[] companionEntities = worldPool.GetGroup(Matcher.AllOf(WorldMatcher.CompanionNode, WorldMatcher.TimerNodeState)).GetEntities();
    for (int j = 0; j < companionEntities.Length; j++)
    {
      Entity companionEntity = companionEntities[j];
      if (companionEntity.companionNode.instance.nodeId == excludeCompanionNodeId)
      {
        continue;
      }

      var level = companionEntity.companionNode.instance.companion.Level();
      if (level != 1)
      {
        continue;
      }

      if (IsCompanionStillInCapture(companionEntity))
      {
        return companionEntity;
      }
    }

    return null;
  }
}
