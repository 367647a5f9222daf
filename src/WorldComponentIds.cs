/// <summary>
/// Maps each listed component to a fixed integer index, and maps that index to a name and a
/// component type through two parallel arrays. A component's constant is the position of its entry
/// in both componentNames and componentTypes, so the constants and the two arrays must stay in the
/// same order. Adding or removing a component means changing all three lists at the same position,
/// renumbering every later constant and updating TotalComponents to match.
/// </summary>
public static class WorldComponentIds {

  /// <summary>
  /// Indices run from 0 to 42 with no gaps or repeats, so each index selects exactly one slot in
  /// each array below.
  /// </summary>
  public const int Companion = 0;
  public const int Timer = 1;
  public const int AnimationFlowRunning = 2;
  public const int BridgeEndNode = 3;
  public const int BridgeNode = 4;
  public const int CameraController = 5;
  public const int CameraFocus = 6;
  public const int CameraScale = 7;
  public const int CompanionNode = 8;
  public const int CompanionSlider = 9;
  public const int DiscoveredZones = 10;
  public const int ExitNode = 11;
  public const int HabitatConfig = 12;
  public const int HabitatNode = 13;
  public const int HabitatNodeState = 14;
  public const int LevelNode = 15;
  public const int LevelNodeHidden = 16;
  public const int LevelNodePoint = 17;
  public const int LevelNodePoints = 18;
  public const int LevelNodeState = 19;
  public const int Mission = 20;
  public const int MissionFinished = 21;
  public const int MissionRetained = 22;
  public const int MissionSlider = 23;
  public const int PreviousHabitatNodeState = 24;
  public const int PreviousLevelNodeState = 25;
  public const int PreviousTimerNodeState = 26;
  public const int SelectedWorldNode = 27;
  public const int ShowWorldUnlockReminder = 28;
  public const int SliderAction = 29;
  public const int SliderCategoryModifier = 30;
  public const int Slider = 31;
  public const int SliderState = 32;
  public const int SliderTransitionState = 33;
  public const int TimerNodeState = 34;
  public const int TutorialCreateFinishExitNodeMission = 35;
  /// <summary>
  /// Index 36 selects "TutorialModifyBridgeNodeFinished" in componentNames and
  /// typeof(TutorialModifyBridgeNodeFinishedComponent) in componentTypes, which shows how the three
  /// lists line up.
  /// </summary>
  public const int TutorialModifyBridgeNodeFinished = 36;
  public const int UnlockCompanionFlow = 37;
  public const int WorldMapAnimationState = 38;
  public const int WorldMapBoss = 39;
  public const int WorldNodeButtonLink = 40;
  public const int WorldPointer = 41;
  public const int WorldPointerLink = 42;

  /// <summary>
  /// Equals the number of constants above and the length of each array: 43, one more than the
  /// highest index, 42. If this count falls behind the lists, the last entries fall outside the
  /// range it declares.
  /// </summary>
  public const int TotalComponents = 43;

  /// <summary>
  /// Entry i is the name of the constant whose value is i, spelled exactly as that constant.
  /// </summary>
  public static readonly string[] componentNames = {
    "Companion",
    "Timer",
    "AnimationFlowRunning",
    "BridgeEndNode",
    "BridgeNode",
    "CameraController",
    "CameraFocus",
    "CameraScale",
    "CompanionNode",
    "CompanionSlider",
    "DiscoveredZones",
    "ExitNode",
    "HabitatConfig",
    "HabitatNode",
    "HabitatNodeState",
    "LevelNode",
    "LevelNodeHidden",
    "LevelNodePoint",
    "LevelNodePoints",
    "LevelNodeState",
    "Mission",
    "MissionFinished",
    "MissionRetained",
    "MissionSlider",
    "PreviousHabitatNodeState",
    "PreviousLevelNodeState",
    "PreviousTimerNodeState",
    "SelectedWorldNode",
    "ShowWorldUnlockReminder",
    "SliderAction",
    "SliderCategoryModifier",
    "Slider",
    "SliderState",
    "SliderTransitionState",
    "TimerNodeState",
    "TutorialCreateFinishExitNodeMission",
    "TutorialModifyBridgeNodeFinished",
    "UnlockCompanionFlow",
    "WorldMapAnimationState",
    "WorldMapBoss",
    "WorldNodeButtonLink",
    "WorldPointer",
    "WorldPointerLink"
  };

  /// <summary>
  /// Entry i is the type of the component whose index is i. Each type name is the matching
  /// componentNames entry with "Component" appended.
  /// </summary>
  public static readonly System.Type[] componentTypes = {
    typeof(CompanionComponent),
    typeof(TimerComponent),
    typeof(AnimationFlowRunningComponent),
    typeof(BridgeEndNodeComponent),
    typeof(BridgeNodeComponent),
    typeof(CameraControllerComponent),
    typeof(CameraFocusComponent),
    typeof(CameraScaleComponent),
    typeof(CompanionNodeComponent),
    typeof(CompanionSliderComponent),
    typeof(DiscoveredZonesComponent),
    typeof(ExitNodeComponent),
    typeof(HabitatConfigComponent),
    typeof(HabitatNodeComponent),
    typeof(HabitatNodeStateComponent),
    typeof(LevelNodeComponent),
    typeof(LevelNodeHiddenComponent),
    typeof(LevelNodePointComponent),
    typeof(LevelNodePointsComponent),
    typeof(LevelNodeStateComponent),
    typeof(MissionComponent),
    typeof(MissionFinishedComponent),
    typeof(MissionRetainedComponent),
    typeof(MissionSliderComponent),
    typeof(PreviousHabitatNodeStateComponent),
    typeof(PreviousLevelNodeStateComponent),
    typeof(PreviousTimerNodeStateComponent),
    typeof(SelectedWorldNodeComponent),
    typeof(ShowWorldUnlockReminderComponent),
    typeof(SliderActionComponent),
    typeof(SliderCategoryModifierComponent),
    typeof(SliderComponent),
    typeof(SliderStateComponent),
    typeof(SliderTransitionStateComponent),
    typeof(TimerNodeStateComponent),
    typeof(TutorialCreateFinishExitNodeMissionComponent),
    typeof(TutorialModifyBridgeNodeFinishedComponent),
    typeof(UnlockCompanionFlowComponent),
    typeof(WorldMapAnimationStateComponent),
    typeof(WorldMapBossComponent),
    typeof(WorldNodeButtonLinkComponent),
    typeof(WorldPointerComponent),
    typeof(WorldPointerLinkComponent)
  };
}
