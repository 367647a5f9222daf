/*
 * Boots the meta game. On Awake it keeps this object across scene loads, initializes the static
 * services in a fixed order and records the game-start funnel event. On Start it seeds the meta
 * and view random generators and sets the log level and appenders from the tracking environment.
 * It then either loads the force-update scene or builds and initializes the meta-game systems.
 * Update runs those systems every frame, and OnDestroy deactivates their reactive systems. Pause,
 * resume and quit callbacks save player state, schedule or cancel local notifications and set the
 * screen sleep timeout.
 */
using NLog;
using NLog.Unity;
using Promises;
using UnityEngine;
using UnityEngine.SceneManagement;
using Alsanor.Coroutines;
using Alsanor.DeviceInfo;
using Alsanor.Services.DeviceSDK;
using Alsanor.Services.ErrorAnalytics;
using Log = NLog.Log;

public class MetaGameController : MonoBehaviour
{
	/// <summary>
	/// Meta pool taken from Pools.meta in Start; CreateSystems hands it to every system and to the
	/// SceneLoader.
	/// </summary>
	private Entitas.Pool _pool;
	/// <summary>
	/// Assigned in both branches of Start, so Update always has a feature to execute.
	/// </summary>
	private Entitas.Systems _systems;

	void Awake()
	{
		// Keeps the controller alive when a scene is loaded in single mode, as the force-update
		// scene is.
		DontDestroyOnLoad(gameObject);
		InitializeStaticServices();
		// Runs after InitializeStaticServices, which initializes the Tracker that this call uses.
		TrackGameStartedFunnel();
	}

	void Start()
	{
		// One System.Random supplies both the meta and the view seeds, so they differ on every
		// run; both seeds are written to the log.
		var seed = new System.Random();
		var metaGameSeed = seed.Next();
		GameRandom.meta = new Rand(metaGameSeed);

		// Non-release environments log everything to the Unity console and attach a socket
		// appender component; release logs only warnings and errors.
		if (BundleInfo.trackingEnvironment != Alsanor.Tracking.Parameters.Environment.Release)
		{
			LoggerFactory.globalLogLevel = LogLevel.On;
			LoggerFactory.AddAppender(UnityLogAppender.LogAll);
			gameObject.AddComponent<ClientSocketAppender>();
		}
		else
		{
			LoggerFactory.globalLogLevel = LogLevel.Warn;
			LoggerFactory.AddAppender(UnityLogAppender.LogErrorsAndWarningsOnly);			
		}
		// Logged after the appenders are set, so the message goes to the configured outputs.
		Log.Info("Started MetaGame with seed: " + metaGameSeed);
		
		var viewGameSeed = seed.Next();
		GameRandom.view = new Rand(viewGameSeed);
		Log.Info("Set GameRandom.view to seed: " + viewGameSeed);

		_pool = Pools.meta;

		var generalConfig = ConfigService.GetConfig<GeneralConfig>();
		// With force_update set, no SceneLoader or meta systems are created; an unnamed
		// SagaFeature with no systems is assigned so that Update still works.
		if (generalConfig.force_update)
		{
			ShowForceUpdateScene();
			
			_systems = new SagaFeature("");
		}
		else
		{
			// The loader is added and initialized before the systems, because Init registers it in
			// the pool, where StartGameSystem later calls LoadInitialScenes on it.
			var sceneLoader = gameObject.AddComponent<SceneLoader>();
			sceneLoader.Init(_pool);

			_systems = CreateSystems();
			// Runs each system's initialization in the order added, finishing with
			// StartGameSystem, which starts asset loading.
			_systems.Initialize();
		}
	}

	private void ShowForceUpdateScene()
	{
		SceneManager.LoadSceneAsync(Scenes.GetSceneName("Assets/Scenes/Force Update Scene.unity"));
	}

	void Update()
	{
		_systems.Execute();
	}

	/// <summary>
	/// Adds the systems in execution order: service initialization and progression validation
	/// first, then the UI root with two persistent screens, then resources, companions, lives,
	/// session, audio and bonus systems, with StartGameSystem last. The configs read here require
	/// ConfigService to be initialized already.
	/// </summary>
	Entitas.Systems CreateSystems()
	{
		var generalConfig = ConfigService.GetConfig<GeneralConfig>();
		var worldUnlocksConfig = ConfigService.GetConfig<WorldUnlocksConfig>();
		var metaGameConfig = ConfigService.GetConfig<MetaGameConfig>();

		var sagaFeature = new SagaFeature("Meta Game Systems");

		sagaFeature
			.Add(_pool.CreateSystem<InitializeServicesSystem>())
			.Add(_pool.CreateSystem(new ValidatePlayerProgressionSystem(generalConfig, worldUnlocksConfig)))
			.Add(_pool.CreateSystem(new InitializeUIRootSystem(
				new UIScreenConfigurationData
				{
					path = "Generated/UIScreens/DevelopmentOverlay", options = UIScreenOptions.DontDestroyOnLoad
				},
				new UIScreenConfigurationData
				{
					path = "Generated/UIScreens/LoadingScreen", options = UIScreenOptions.DontDestroyOnLoad
				})))
			.Add(_pool.CreateSystem<CloseUIScreenSystem>())
			.Add(_pool.CreateSystem<ResourcesSystem>())
			.Add(_pool.CreateSystem<CompanionsSystem>())
			.Add(_pool.CreateSystem<FinishedWorldsSystem>())
			.Add(_pool.CreateSystem(new LivesSystem(metaGameConfig)))
			.Add(_pool.CreateSystem(new RefillLivesSystem(metaGameConfig)))
			.Add(_pool.CreateSystem<GameSessionSystem>())
			.Add(_pool.CreateSystem<SaveCurrentWorldSystem>())
			.Add(_pool.CreateSystem(new AudioSettingsSystem(AudioPlayer.instance)))
			.Add(_pool.CreateSystem(new ScheduleBackgroundMusicSystem(AudioPlayer.instance)))
			.Add(_pool.CreateSystem(new PlayBackgroundMusicSystem(AudioPlayer.instance)))
			.Add(_pool.CreateSystem(new PlayAudioSystem(AudioPlayer.instance)))
			.Add(_pool.CreateSystem(new FadeOutMusicSystem(AudioPlayer.instance)))
			.Add(_pool.CreateSystem(new RenderGrantBonusSystem()))
			.Add(_pool.CreateSystem<StartGameSystem>());

		return sagaFeature;
	}

	void OnDestroy()
	{
		// _systems is null when Start never ran.
		if (_systems != null)
		{
			_systems.DeactivateReactiveSystems();
		}
	}

	/// <summary>
	/// Order matters: ConfigService is initialized before the calculator, tracker and payment
	/// service, which read configs from it. Each breadcrumb marks how far startup got if it fails.
	/// The frame rate is capped at 30.
	/// </summary>
	private void InitializeStaticServices()
	{
		Application.targetFrameRate = 30;

		MainThreadDispatcher.Init();

		Alsanor.Services.SBS.Init(BundleInfo.sbsEnvironmentId, true, ConfigVersion.GetConfigVersion());

		ErrorAnalytics.Init(BundleInfo.sbsEnvironmentId, 50, false);
		ErrorAnalytics.AddBreadcrumb("SBS initialized");
		TimeService.Init();
		ErrorAnalytics.AddBreadcrumb("Init bundle");
		Bundle.Init();
		AuthenticationService.Init();
		ConfigService.Init();
		ErrorAnalytics.AddBreadcrumb("Init RemainingItemsCalculator");
		// Loads every available world config uncached, so the calculator is initialized with all
		// worlds at once.
		var allWorldConfigs = GetAllWorldConfigs();
		RemainingItemsCalculator.instance.Initialize(allWorldConfigs);
		ErrorAnalytics.AddBreadcrumb("Init tracker");
		Tracker.Initialize(new SbsTracker(BundleInfo.sbsTrackingHostId, ConfigService.GetConfig<TrackingConfig>(), ConfigService.GetConfig<GeneralConfig>(), Dradeto.Alsanor.SDK.Logging.SeverityId.Warning));
		ErrorAnalytics.AddBreadcrumb("Init localization");
		Localization.Init(new ResourceLocalizationLoader());
		ErrorAnalytics.AddBreadcrumb("Init payment service");
		PaymentService.instance.Init(ConfigService.GetConfig<ShopConfig>());
		ErrorAnalytics.AddBreadcrumb("Init read remote command service");
		RemoteCommandService.ReadRemoteCommands();
		ErrorAnalytics.AddBreadcrumb("Init helpshift");
		HelpshiftService.Init();
		NotificationService.Init();
	}

	private static System.Collections.Generic.List<IWorldConfig> GetAllWorldConfigs()
	{
		var result = new System.Collections.Generic.List<IWorldConfig>();
		var worldUnlocksConfig = ConfigService.GetConfig<WorldUnlocksConfig>();
		// Adds one uncached WorldConfig per world id from the unlocks config; with no available
		// worlds the list is empty.
		foreach (var world in worldUnlocksConfig.GetAvailableWorlds(true))
		{
			result.Add(ConfigService.GetUncachedConfig<WorldConfig>(world));
		}
		return result;
	}

	static void TrackGameStartedFunnel()
	{
		Tracker.instance.TrackFunnel("game_started");
	}

	/// <summary>
	/// Unity passes true when the app goes to the background and false when it returns.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			OnApplicationDidBecomeInactive();
		}
		else
		{
			OnApplicationDidBecomeActive();
		}
	}

	void OnApplicationDidBecomeActive()
	{
		ErrorAnalytics.AddBreadcrumb("App did become active");
		Log.Info("OnApplicationDidBecomeActive");

		NotificationService.CancelLocalNotifications();

		// Skips the refetch while ConfigService.Init has not run yet.
		if (ConfigService.isInitialized)
		{
			ConfigService.FetchConfigsAsync();
		}

		Tracker.instance.TrackSessionStart();
		// Keeps the screen awake while the app is active; the inactive and quit handlers restore
		// the system setting.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void OnApplicationDidBecomeInactive()
	{
		ErrorAnalytics.AddBreadcrumb("App did become inactive");
		Log.Info("OnApplicationDidBecomeInactive");

		NotificationService.ScheduleLocalNotifications();

		SavePlayerState();

		Screen.sleepTimeout = SleepTimeout.SystemSetting;		
	}

	/// <summary>
	/// Repeats the inactive-state steps and then calls one more service's quit hook.
	/// </summary>
	void OnApplicationQuit()
	{
		ErrorAnalytics.AddBreadcrumb("App quit");
		Log.Info("OnApplicationQuit");

		NotificationService.ScheduleLocalNotifications();

		SavePlayerState();

		Screen.sleepTimeout = SleepTimeout.SystemSetting;

		HelpshiftService.OnApplicationQuit();
	}

	void SavePlayerState()
	{
		// Does nothing until the pool holds a player state service; when it does, state is saved
		// locally first and then synced.
		if (Pools.meta.hasPlayerStateService)
		{
			var playerStateService = Pools.meta.playerStateService.instance;
			playerStateService.SavePlayerState();
			playerStateService.SyncDataWithSBS();
		}
	}
}
