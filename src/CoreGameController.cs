/*
 * Runs a core game round as a scene controller. Awake registers with the scene loader and
 * deactivates, so setup happens on a later enable. OnEnable seeds the core random source, builds
 * and initializes the systems for the session's level and world, and starts round tracking. Update
 * runs the systems each frame and opens the pause menu on Escape. OnDisable tears the systems
 * down, destroys the board views and resets the core pool.
 */
using System.Linq;
using DG.Tweening;
using Entitas;
using NLog;
using UnityEngine;
using Alsanor.Services.ErrorAnalytics;

public class CoreGameController : ASceneController
{
	[SerializeField] private CompanionPanelController _companionPanelController;
	private Systems _systems;
	private Pool _metaPool;
	private bool _isReady;

	private static readonly Logger _log = LoggerFactory.GetLogger(typeof(CoreGameController).Name);
	public override string WorldId => (string) null;

	private void Awake()
	{
		_metaPool = Pools.meta;
		_metaPool.sceneLoader.instance.SetCoreGameRoot(this);
		Deactivate();
		// Until this is set, OnEnable and OnDisable return early, so an enable or disable during
		// Awake does no setup or teardown.
		_isReady = true;
	}

	private void OnEnable()
	{
		if (!_isReady) { return; }

		var corePool = Pools.core;

		// Subscribed before the systems are created, so entities made during Initialize also get
		// ids.
		corePool.OnEntityCreated += AddId;
		EntityIndexExtensions.AddEntityIndices(Pools.core);

		var gameSession = _metaPool.gameSessionEntity;
		var worldId = _metaPool.currentWorldConfig.config.worldId;
		var replayEntity = _metaPool.replayInputEntity;

		var seed = gameSession.gameSession.seed;
		// The core random source is rebuilt from the session seed each time a round starts.
		GameRandom.core = new Rand(seed);

		_log.Info("Started CoreGame with seed: " + seed);

		var weights = gameSession.gameSession.level.colorWeights;
		Definitions.Initialize(weights);

		_systems = CoreGameSystems.CreateSystems(corePool, _metaPool, sceneRootObject, gameSession, worldId, replayEntity, false);
		_systems.Initialize();
		Tracker.instance.TrackStartOfRound(corePool, _metaPool, gameSession.gameSession);
	}

	public override void OnDidGetActivated()
	{
		if (_companionPanelController)
		{
			_companionPanelController.Init();
		}
	}

	private void AddId(Pool pool, Entity entity)
	{
		if (!entity.hasId)
		{
			// An entity that has no id gets its creation index as its id.
			entity.AddId(entity.creationIndex);
		}
	}

	private void Update()
	{
		var active = !Pools.core.hasGameOver;
		if (active && Input.GetKeyDown(KeyCode.Escape))
		{
			var entities = _metaPool.GetEntities(MetaMatcher.UIScreen);
			// Pause opens only when no screen is a popup, none is open or opening, and none is the
			// pause menu itself.
			if (entities.All(e => !e.uIScreen.instance.isPopup
			                      && !e.uIScreen.instance.IsOpenOrOpening
			                      && e.uIScreenConfiguration.path != "Generated/UIScreens/CoreGamePauseMenu"
			                ))
			{
				UIScreenLoader.Load("Generated/UIScreens/CoreGamePauseMenu", (GameObject) null, UIScreenOptions.Default, 0);
			}
		}

		// Systems keep running after game over; only the Escape check depends on it.
		_systems.Execute();
		_systems.Cleanup();
	}

	private void OnDisable()
	{
		if (!_isReady) { return; }

		var corePool = Pools.core;

		// TearDown runs first, then reactive systems are deactivated and their collected entities
		// cleared.
		_systems.TearDown();
		_systems.DeactivateReactiveSystems();
		_systems.ClearReactiveSystems();

		CleanUpViews(corePool);

		// Kills every active DOTween tween, not only the tweens from this scene.
		DOTween.KillAll();

		corePool.DeactivateAndRemoveEntityIndices();
		corePool.OnEntityCreated -= AddId;
		corePool.ClearGroups();
		try
		{
			// A reset that fails because entities are still retained is logged instead of thrown,
			// so the error-analytics cleanup below still runs.
			corePool.Reset();
		}
		catch (PoolStillHasRetainedEntitiesException exception)
		{
			Debug.LogError(exception);
		}

		ErrorAnalytics.UnregisterObjectToSerialize("CurrentLevelInfo");
		ErrorAnalytics.UnregisterObjectToSerialize("Inputs");
	}

	private static void CleanUpViews(Pool corePool)
	{
		var gameboardViewComponent = corePool.gameboardView;
		// Destroys the board containers and every child of the extras container, but keeps the
		// extras container itself.
		Destroy(gameboardViewComponent.backgroundBackTilesContainer);
		Destroy(gameboardViewComponent.gameboardViewsContainer);
		Destroy(gameboardViewComponent.maskContainer);
		Destroy(gameboardViewComponent.parent);

		var extras = gameboardViewComponent.extrasContainer;
		foreach (Transform child in extras.transform)
		{
			Destroy(child.gameObject);
		}
	}
}
