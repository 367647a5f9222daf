/*
 * Creates a cross-world UnlockCompanionNode mission when a configured level node becomes Unlocked,
 * but first plays a short companion dialog scene. The trigger node id, the observed node and world
 * ids and the companion name all come from the modifications dictionary, read through the constant
 * keys below. CreateMission does not create the mission right away. It starts a coroutine that
 * waits, then shows the dialog with the camera on a node of the boss map. It then calls the base
 * CreateMission, adds a slider action and moves the camera to an unlocked node.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public class CreateUnlockCompanionLilliesMotherMissionSystem : ACreateMissionSystem
{
  /// <summary>
  /// These are keys into the modifications dictionary; each indexer lookup below throws
  /// KeyNotFoundException if its key is missing.
  /// </summary>
  private const string TUTORIAL_TRIGGER_NODE_ID = "trigger_node_id";
  private const string TUTORIAL_NODE_ID_TO_OBSERVE = "node_id_to_observe";
  private const string TUTORIAL_WORLD_ID_TO_OBSERVE = "world_id_to_observe";
  private const string TUTORIAL_COMPANION_TO_FOCUS_ON = "companion_to_focus_on";

  private readonly Dictionary<string, string> _modifications;

  public CreateUnlockCompanionLilliesMotherMissionSystem(PlayerState playerState, string worldId, Dictionary<string, string> modifications) : base(playerState, worldId)
  {
    _modifications = modifications;
  }

  public override TriggerOnEvent trigger
  {
    get { return WorldMatcher.LevelNodeState.OnEntityAdded(); }
  }

  public override IMatcher ensureComponents
  {
    get { return WorldMatcher.LevelNode; }
  }

  public override void CreateMission(Entity e, List<string> existingCrossWorldMissions)
  {
    Promises.Promise.WithCoroutine<bool>(() => CreateUnlockCompanionMissionCoroutine(e, existingCrossWorldMissions));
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
    // Both conditions must hold: the node is Unlocked and its id equals the configured trigger
    // node id.
    var shouldTrigger = entity.levelNodeState.nodeState.current == LevelNodeState.States.Unlocked && entity.levelNode.instance.nodeId == _modifications[TUTORIAL_TRIGGER_NODE_ID];
    return shouldTrigger;
  }

  protected override bool MarkMissionAsNew(Entity entity, Pool worldPool)
  {
    return true;
  }

  protected override string GetWorldNodeIdToObserve(Entity entity, Pool worldPool)
  {
    return _modifications[TUTORIAL_NODE_ID_TO_OBSERVE];
  }

  protected override string GetWorldIdToObserve(Entity entity, Pool worldPool)
  {
    return _modifications[TUTORIAL_WORLD_ID_TO_OBSERVE];
  }

  protected override Dictionary<ResourceType, int> GetCosts(Entity entity, Pool worldPool)
  {
    return new Dictionary<ResourceType, int>();
  }

  protected override Dictionary<string, string> GetAdditionalData(Entity entity, Pool worldPool)
  {
    var additionalData = new Dictionary<string, string>();
    additionalData.Add("companion", _modifications[TUTORIAL_COMPANION_TO_FOCUS_ON]);
    return additionalData;
  }

  private IEnumerator CreateUnlockCompanionMissionCoroutine(Entity e, List<string> existingCrossWorldMissions)
  {
    // A fixed two-second delay runs before anything else, then the loop holds the scene back for
    // as long as the slider is open.
    yield return new WaitForSeconds(2.0f);

    while (worldPool.hasSliderState && worldPool.sliderState.current == SliderState.Open)
    {
      yield return null;
    }

    var companionDialog = UIScreenLoader.Load<CompanionDialogController>("Generated/UIScreens/CompanionDialog", UIScreenOptions.Default);
    var companionVisible = true;
    var dialog = new CompanionDialog
    {
      companion = CompanionType.Companion1_1,
      lines = new[]
      {
        new CompanionDialogLine
        {
          emotion = CompanionState.DialogSad,
          textkey = Localization.missionUnlockcompanionnodeDialog0
        }
      }
    };

    FocusCameraOnBoss();

    companionDialog.StartDialog(dialog);
    // The flag is cleared from the dialog's close event, and the loop below polls it once per
    // frame.
    companionDialog.onClose += () =>
    {
      companionVisible = false;
    };

    while (companionVisible)
    {
      yield return null;
    }

    // The mission is created only after the dialog closes, so the hooks above run at this point
    // rather than at the moment the node unlocked.
    base.CreateMission(e, existingCrossWorldMissions);
    worldPool.CreateEntity().AddSliderAction(0, true, null);

    yield return new WaitForSeconds(1.0f);

    FocusCameraToUnlockedNode();
  }

  private void FocusCameraOnBoss()
  {
    var nodeThatIsBeforeTheBoss = GetNodeThatIsBeforeTheBoss();

    FocusCameraTo(nodeThatIsBeforeTheBoss.worldNodeButtonLink.instance);
  }

  /// <summary>
  /// Looks up the WorldMapBoss entity and takes the id of the first entry in its controller's
  /// levelNodes. It returns the level node entity that has a button link and that id.
  /// SingleOrDefault throws if more than one entity matches.
  /// </summary>
  private Entity GetNodeThatIsBeforeTheBoss()
  {
    var mapManager = worldPool.GetEntities(WorldMatcher.WorldMapBoss).SingleOrDefault().worldMapBoss.controller;
    var firstNodeId = mapManager.levelNodes.First().nodeId;
    var firstNode = worldPool.GetEntities(Matcher.AllOf(WorldMatcher.LevelNode, WorldMatcher.WorldNodeButtonLink)).SingleOrDefault(e => e.levelNode.instance.nodeId == firstNodeId);
    return firstNode;
  }

  private void FocusCameraToUnlockedNode()
  {
    var bossNode = GetNodeThatIsBeforeTheBoss();
    var bossZoneId = bossNode.levelNode.instance.zoneId;
    // Uses the zone of that node and picks the first Unlocked level node in the same zone; First
    // throws if there is none.
    var unlockedNode = worldPool.GetEntities(Matcher.AllOf(WorldMatcher.LevelNode, WorldMatcher.WorldNodeButtonLink)).Where(e => e.levelNodeState.nodeState.current == LevelNodeState.States.Unlocked && e.levelNode.instance.zoneId == bossZoneId)
      .ToArray().First();
    FocusCameraTo(unlockedNode.worldNodeButtonLink.instance);
  }

  private void FocusCameraTo(WorldNodeButton worldNodeButton)
  {
    worldPool.ReplaceCameraFocus(worldNodeButton, 0f, 0.5f, null);
  }
}
