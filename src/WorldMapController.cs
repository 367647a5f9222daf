/*
 * Root of a world scene (world_1, world_2, ...), the world map's counterpart of CoreGameController.
 * It registers with the SceneLoader; when its scene first becomes active it makes its world the
 * meta pool's current world and builds the World pool's systems: the nodes, their states and
 * buttons, missions, the map tutorials, the world pointer, timers and the map's animation flow.
 * The systems live as long as the scene: while a level is played the map is only hidden, and the
 * pool keeps it (GameSessionSystem writes the won level's node states into it, the map's HUD
 * screens stay loaded). Each activation starts the animation flow, each deactivation stops it, and
 * unloading the scene (a world switch) tears the systems down.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public class WorldMapController : ASceneController
{
	[SerializeField] private string _worldId;
	private Systems _systems;
	private Pool _metaPool;
	private Pool _worldPool;

	public override string WorldId => _worldId;

	private void Awake()
	{
		_metaPool = Pools.meta;
		_worldPool = Pools.world;
		_metaPool.sceneLoader.instance.SetWorldMapRoot(this);
	}

	private void OnEnable()
	{
		if (_systems == null)
		{
			if (!_metaPool.hasCurrentWorldConfig || _metaPool.currentWorldConfig.config.worldId != _worldId)
			{
				_metaPool.ReplaceCurrentWorldConfig(ConfigService.GetUncachedConfig<WorldConfig>(_worldId));
			}
			_systems = CreateSystems(_metaPool.currentWorldConfig.config);
			_systems.Initialize();
		}
		StartWorldMapAnimationFlowSystem.StartFlow(_worldPool);
	}

	private void Update()
	{
		_systems.Execute();
		_systems.Cleanup();
	}

	private void OnDisable()
	{
		_worldPool.isAnimationFlowRunning = false;
		if (_worldPool.hasWorldMapAnimationState)
		{
			_worldPool.RemoveWorldMapAnimationState();
		}
	}

	private void OnDestroy()
	{
		if (_systems == null) { return; }

		_systems.TearDown();
		_systems.DeactivateReactiveSystems();
		_systems.ClearReactiveSystems();

		_worldPool.ClearGroups();
		try
		{
			_worldPool.Reset();
		}
		catch (PoolStillHasRetainedEntitiesException exception)
		{
			Debug.LogError(exception);
		}
	}

	private Systems CreateSystems(WorldConfig worldConfig)
	{
		var playerState = _metaPool.playerStateService.instance.GetPlayerState();
		var habitatConfig = ConfigService.GetConfig<HabitatConfig>();
		var tutorial = ConfigService.GetConfig<TutorialConfig>();
		var metaGameConfig = ConfigService.GetConfig<MetaGameConfig>();
		var gameSession = _metaPool.hasGameSession ? _metaPool.gameSession : null;
		var world = _worldPool;

		var systems = new SagaFeature("World Map Systems");
		systems
			// Setup: this world's nodes, their states, buttons, missions kept across worlds, HUD
			.Add(world.CreateSystem(new ApplyRemoteCommandsSystem()))
			.Add(world.CreateSystem(new CreateWorldProgressSystem(playerState, worldConfig)))
			.Add(world.CreateSystem(new CreateWorldNodesSystem(worldConfig)))
			.Add(world.CreateSystem(new LinkHabitatConfigSystem(habitatConfig)))
			.Add(world.CreateSystem(new WorldNodeStatesSystem(playerState, worldConfig, gameSession)))
			.Add(world.CreateSystem(new BridgeEndNodesSystem()))
			.Add(world.CreateSystem(new SetDiscoveredZonesSystem(worldConfig, _metaPool)))
			.Add(world.CreateSystem(new PersistentMissionsSystem(_metaPool)))
			.Add(world.CreateSystem(new LinkWorldNodeButtonsSystem(sceneRootObject)))
			.Add(world.CreateSystem(new SetupWorldMapBossSystem()))
			.Add(world.CreateSystem(new InitializeWorldMapUISystem(sceneRootObject)))
			.Add(world.CreateSystem(new SetCameraFocusSystem(_metaPool)))

			// Node buttons, companions, exit, pointer, timers
			.Add(world.CreateSystem(new RenderLevelNodeButtonSystem()))
			.Add(world.CreateSystem(new RenderHabitatNodeButtonSystem()))
			.Add(world.CreateSystem(new RenderCompanionNodeButtonSystem()))
			.Add(world.CreateSystem(new RenderBridgeNodeButtonSystem()))
			.Add(world.CreateSystem(new RenderExitNodeButtonSystem()))
			.Add(world.CreateSystem(new HelpCompanionSystem(_metaPool)))
			.Add(world.CreateSystem(new UnlockCompanionFlowSystem(_metaPool)))
			.Add(world.CreateSystem(new FinishExitNodeSystem()))
			.Add(world.CreateSystem(new WorldPointerSystem()))
			.Add(world.CreateSystem(new RemoveWorldPointerSystem()))
			.Add(world.CreateSystem(new RemoveShowMeAfterWorldSwitchSystem(_metaPool)))
			.Add(world.CreateSystem(new UpdateTimerSystem()))

			// Missions
			.Add(CreateMissionSystems(worldConfig, playerState, habitatConfig, tutorial))

			// Map tutorials; those that watch the animation flow run before its steps
			.Add(CreateLevelStageSystems(tutorial.level_stages_unlocks))
			.Add(world.CreateSystem(new TutorialHideMissionSystem(playerState, tutorial.mission_start_overrides)))
			.Add(world.CreateSystem(new TutorialShowRetainedMissionSystem(tutorial.mission_start_overrides)))
			.Add(world.CreateSystem(new TutorialHideMissionForItemSystem(_metaPool, tutorial.mission_item_start_overrides)))
			.Add(world.CreateSystem(new TutorialShowRetainedMissionForItemSystem(_metaPool, tutorial.mission_item_start_overrides)))
			.Add(world.CreateSystem(new TutorialModifyBridgeNodeFinished(tutorial.bridge_finish_modifications)))
			.Add(world.CreateSystem(new TutorialHideSliderSystem(_metaPool, tutorial.hide_slider_till_node_id)))
			.Add(world.CreateSystem(new TutorialJumpInLevelSystem(tutorial.autostart_levels)))
			.Add(world.CreateSystem(new TutorialShowRewardScreenDialogSystem(_metaPool, tutorial.rewardScreenDialogs)))
			.Add(world.CreateSystem(new TutorialModifyCompanionUnlockFlowSystem(_metaPool, tutorial.companion_unlock_modifications)))
			.Add(world.CreateSystem(new TutorialModifyHabitatUnlockFlowSystem(tutorial.habitat_unlock_modifications)))
			.Add(world.CreateSystem(new TutorialModifyBridgeUnlockFlowSystem(tutorial.bridge_unlock_modifications)))
			.Add(world.CreateSystem(new TutorialShowDialogBeforeNodeUnlocksSystem(_metaPool, new Dictionary<string, CompanionDialog>(tutorial.nodeUnlockDialogs))))

			// The animation flow's steps, in their order
			.Add(world.CreateSystem(new StartWorldMapAnimationFlowSystem(_metaPool)))
			.Add(world.CreateSystem(new WaitTillLoadingScreenHiddenSystem(_metaPool)))
			.Add(world.CreateSystem(new ShowGameWonResultPopupSystem(_metaPool, metaGameConfig.level_node_ids_without_won_screen)))
			.Add(world.CreateSystem(new ShowLevelNodeWonAnimationSystem(_metaPool)))
			.Add(world.CreateSystem(new ShowBossAnimationSystem(_metaPool)))
			.Add(world.CreateSystem(new AnimateRewardsSystem(_metaPool)))
			.Add(world.CreateSystem(new TutorialUpgradeHabitatSystem(_metaPool, new Dictionary<string, HabitatUpgradeTutorialConfig>(tutorial.habitat_upgrade_firsttime))))
			.Add(world.CreateSystem(new FocusFinishedWorldNodeWithItemSystem(_metaPool)))
			.Add(world.CreateSystem(new FocusUnlockedWorldNodeWithHighestPrioritySystem(_metaPool)))
			.Add(world.CreateSystem(new ShowWorldNodesUnlockAnimationSystem(_metaPool)))
			.Add(world.CreateSystem(new TriggerFocusedMissionSystem(_metaPool)))
			.Add(world.CreateSystem(new ShowMissionSliderSystem(_metaPool)))
			.Add(world.CreateSystem(new ShowWorldUnlockReminderPopupSystem(_metaPool)))
			.Add(world.CreateSystem(new ShowLevelInfoPopupSystem(_metaPool)))
			.Add(world.CreateSystem(new CleanUpGameSessionSystem(_metaPool)))
			.Add(world.CreateSystem(new FinishWorldMapAnimationFlowSystem(_metaPool)));

		return systems;
	}

	// Level stages (the b and c levels) are shown stage by stage only where the tutorial config
	// names the nodes that open each stage; without them every level is shown.
	private Systems CreateLevelStageSystems(string[] stageUnlockNodeIds)
	{
		var stages = new SagaFeature("World Map Level Stages");
		if (stageUnlockNodeIds.Length > 0)
		{
			stages
				.Add(_worldPool.CreateSystem(new TutorialLevelNodeHideSystem(stageUnlockNodeIds)))
				.Add(_worldPool.CreateSystem(new TutorialPlayBStageSystem(Tracker.instance, stageUnlockNodeIds)));
		}
		return stages;
	}

	private Systems CreateMissionSystems(WorldConfig worldConfig, PlayerState playerState, HabitatConfig habitatConfig, TutorialConfig tutorial)
	{
		var worldId = worldConfig.worldId;
		var world = _worldPool;
		var missions = new SagaFeature("World Map Missions");
		missions
			.Add(world.CreateSystem(new CreateUnlockCompanionOfLevelOneMissionSystem(playerState, worldId)))
			.Add(world.CreateSystem(new CreateUnlockCompanionNodeByReachingNewWorldSystem(playerState, worldId)))
			.Add(world.CreateSystem(new CreateWinLevelNodesWithResourceMissionSystem(playerState, worldId)))
			.Add(world.CreateSystem(new CreateFinishHabitatNodeMissionSystem(playerState, worldId, 1)))
			.Add(world.CreateSystem(new CreateFinishExitNodeMissionSystem(_metaPool, playerState, worldId)))
			.Add(world.CreateSystem(new TutorialCreateFinishExitNodeMissionSystem(_metaPool, playerState, worldId)))
			.Add(_metaPool.CreateSystem(new TutorialCreateFinishHabitatNodeMissionByCollectFirstItemSystem(world, playerState, habitatConfig)));

		// The tutorial mission for the Lillies' mother runs only where the tutorial config sets it up.
		if (tutorial.unlockCompanionLilliesMotherModifications.Count > 0)
		{
			missions.Add(world.CreateSystem(new CreateUnlockCompanionLilliesMotherMissionSystem(playerState, worldId, tutorial.unlockCompanionLilliesMotherModifications)));
		}

		// Missions that lead on to the next world's companions exist only while there is a next world.
		var worldIds = ConfigService.GetConfig<WorldUnlocksConfig>().Keys.ToList();
		var next = worldIds.IndexOf(worldId) + 1;
		if (next > 0 && next < worldIds.Count)
		{
			var nextWorldConfig = ConfigService.GetUncachedConfig<WorldConfig>(worldIds[next]);
			missions
				.Add(world.CreateSystem(new CreateUnlockCompanionMissionByUnlockingFamilyMemberSystem(playerState, worldId, nextWorldConfig)))
				.Add(world.CreateSystem(new CreateUnlockCompanionNodeByUpgradingHabitatSystem(playerState, worldId, nextWorldConfig)));
		}

		missions
			.Add(world.CreateSystem(new UpdateWinLevelNodesWithResourceMissionSystem()))
			.Add(world.CreateSystem(new SaveFinishedMissionSystem(playerState)));
		return missions;
	}
}
