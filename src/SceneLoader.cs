/*
 * Manages two long-lived scene roots, the world map and the core game, behind a shared loading
 * screen. Init stores the meta pool, registers this loader as the pool's single scene-loader
 * component and builds the funnel-tracking handlers. The public entry points start coroutines that
 * show the loading screen, load, unload or swap scenes, toggle per-scene UI screen entities and
 * hide the screen again, calling the chosen handler's start, end and removed hooks around those
 * steps. The roots arrive through SetWorldMapRoot and SetCoreGameRoot, which the initial load
 * polls for. PrepareGameSession builds the game-session entity from a level config before a core
 * game starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Entitas.CodeGenerator;
using JsonFx.Json;
using Promises;
using UnityEngine;
using UnityEngine.SceneManagement;
using Alsanor.Coroutines;
using Alsanor.Services.ErrorAnalytics;
using Object = UnityEngine.Object;

public class SceneLoader : MonoBehaviour
{
	/// <summary>
	/// Set from the inspector or by SetWorldMapRoot; null until then.
	/// </summary>
	[SerializeField] private ASceneController _worldMapRoot;
	[SerializeField] private ASceneController _coreGameRoot;

	private Pool _metaPool;
	private LoadingCallbackHandler _coreGameCallbackHandler;
	private LoadingCallbackHandler _worldGameCallbackHandler;
	/// <summary>
	/// Handler with empty hooks, used when no funnel event applies.
	/// </summary>
	private LoadingCallbackHandler _emptyGameCallbackHandler;
	LoadingScreenHelper _loadingScreenHelper;

	/// <summary>
	/// Returns the core game root while it is active, otherwise the world map root, or null if
	/// neither is set.
	/// </summary>
	public GameObject activeSceneRoot
	{
		get
		{
			if (_coreGameRoot != null && _coreGameRoot.IsActive)
				return _coreGameRoot.sceneRootObject;
			return _worldMapRoot != null ? _worldMapRoot.sceneRootObject : null;
		}
	}

	public void Init(Pool metaPool)
	{
		_metaPool = metaPool;
		// Lets systems reach this loader through the pool's sceneLoader.instance.
		_metaPool.SetSceneLoader(this);
		var funnelTracker = Tracker.instance.FunnelTracker();
		_coreGameCallbackHandler = new CoreGameLoadingHandler(funnelTracker, _metaPool);
		_worldGameCallbackHandler = new WorldGameLoadingHandler(funnelTracker, _metaPool);
		_emptyGameCallbackHandler = new LoadingCallbackHandler();
		_loadingScreenHelper = new LoadingScreenHelper();
	}

	#region Public Functions

	/// <summary>
	/// A non-empty startLevelId prepares a session, and the core game starts only if the pool then
	/// has a session. For example, if the level's config JSON is empty, no session is created, so
	/// the world map is shown unless a session entity already existed.
	/// </summary>
	public void LoadInitialScenes(string worldId, string startLevelId = null)
	{
		var startCoreGame = !startLevelId.IsNullOrEmpty();
		if (startCoreGame)
			PrepareGameSession(GameSessionSourceEvent.Automatic, startLevelId);
		startCoreGame = startCoreGame && _metaPool.hasGameSession;
		StartCoroutine(LoadInitialScenesRoutine(worldId, startCoreGame));
	}

	public void SwitchWorldScene(string newWorldId)
	{
		StartCoroutine(SwitchWorldSceneRoutine(newWorldId));
	}

	/// <summary>
	/// Returns early when the world map is the only active root; otherwise switches from the core
	/// game root to the world map, using the world id as the loading-screen scene name.
	/// </summary>
	public void GoToWorldMap()
	{
		if (_worldMapRoot.IsActive && !_coreGameRoot.IsActive)
			return;
		StartCoroutine(SwitchActiveSceneRoutine(_coreGameRoot, _worldMapRoot, _worldMapRoot.WorldId,
		                                        GetTrackingHandler()));
	}

	/// <summary>
	/// Returns early when the core game is the only active root. The session is prepared before
	/// GetTrackingHandler runs, so a freshly prepared, still open session selects the core-game
	/// handler.
	/// </summary>
	public void GoToCoreGame(GameSessionSourceEvent source, string startLevelId = null)
	{
		if (!_worldMapRoot.IsActive && _coreGameRoot.IsActive)
			return;
		if (!startLevelId.IsNullOrEmpty())
			PrepareGameSession(source, startLevelId);
		StartCoroutine(SwitchActiveSceneRoutine(_worldMapRoot, _coreGameRoot, "Assets/Scenes/Core Game Scene.unity",
		                                        GetTrackingHandler(), startLevelId));
	}

	/// <summary>
	/// Switches the core root to itself: it is deactivated and then activated again, with no funnel
	/// events.
	/// </summary>
	public void RestartCoreGame()
	{
		StartCoroutine(SwitchActiveSceneRoutine(_coreGameRoot, _coreGameRoot, "Assets/Scenes/Core Game Scene.unity",
		                                        _emptyGameCallbackHandler));
	}

	public void SetWorldMapRoot(ASceneController root)
	{
		_worldMapRoot = root;
	}

	public void SetCoreGameRoot(ASceneController root)
	{
		_coreGameRoot = root;
	}

	#endregion

	#region Implementation
	/// <summary>
	/// Base handler whose hooks do nothing; subclasses override the hooks they track.
	/// </summary>
	private class LoadingCallbackHandler
	{
		public virtual void onDidStartLoading()
		{
		}

		public virtual void onDidEndLoading()
		{
		}

		public virtual void onDidRemoveLoadingScreen()
		{
		}
	}

	private class CoreGameLoadingHandler : LoadingCallbackHandler
	{
		private readonly IFunnelTracker _funnelTracker;
		private readonly Pool _metaPool;

		public CoreGameLoadingHandler(IFunnelTracker funnelTracker, Pool metaPool)
		{
			_funnelTracker = funnelTracker;
			_metaPool = metaPool;
		}

		public override void onDidStartLoading()
		{
			_funnelTracker.TrackStartLoadingLevel(GetNodeId());
		}

		public override void onDidEndLoading()
		{
			_funnelTracker.TrackEndLoadingLevel(GetNodeId());
		}

		public override void onDidRemoveLoadingScreen()
		{
			_funnelTracker.TrackOnLevelStarted(GetNodeId());
		}

		/// <summary>
		/// Reads the node from the pool's current game session, so a session must exist whenever
		/// these hooks fire.
		/// </summary>
		private string GetNodeId()
		{
			return _metaPool.gameSession.levelNode.nodeId;
		}
	}

	/// <summary>
	/// Tracks the start and end of world map loading for the session's node and level;
	/// loading-screen removal is not tracked.
	/// </summary>
	private class WorldGameLoadingHandler : LoadingCallbackHandler
	{
		private readonly IFunnelTracker _funnelTracker;
		private readonly Pool _metaPool;

		public WorldGameLoadingHandler(IFunnelTracker funnelTracker, Pool metaPool)
		{
			_funnelTracker = funnelTracker;
			_metaPool = metaPool;
		}

		public override void onDidStartLoading()
		{
			_funnelTracker.TrackStartLoadingWorldMap(GetNodeId(), GetLevelId());
		}

		public override void onDidEndLoading()
		{
			_funnelTracker.TrackEndLoadingWorldMap(GetNodeId(), GetLevelId());
		}

		private string GetNodeId()
		{
			return _metaPool.gameSession.levelNode.nodeId;
		}

		private string GetLevelId()
		{
			return _metaPool.gameSession.levelNode.levelId;
		}
	}

	/// <summary>
	/// Loads both the core game scene and the world scene additively on every start. The root that
	/// is not starting is deactivated and its UI hidden. The loading screen is given the core scene
	/// name or the world id, and the core-game handler is used only when the core game starts.
	/// </summary>
	private IEnumerator LoadInitialScenesRoutine(string worldId, bool startCoreGame)
	{
		LoadingScreenController loadingScreenController = _metaPool.loadingScreen.controller;

		var coreGameSceneName = Scenes.GetSceneName("Assets/Scenes/Core Game Scene.unity");
		LoadingCallbackHandler loadingCallbackHandler = startCoreGame ? _coreGameCallbackHandler : _emptyGameCallbackHandler;
		string nameOfInitialScene = startCoreGame ? coreGameSceneName : worldId;
		loadingCallbackHandler.onDidStartLoading();
		yield return StartCoroutine(ShowLoadingScreenRoutine(loadingScreenController, nameOfInitialScene));		

		// The async loads are not awaited directly; WaitForSceneRoots instead polls until both
		// roots have been assigned.
		SceneManager.LoadSceneAsync(coreGameSceneName, LoadSceneMode.Additive);
		SceneManager.LoadSceneAsync(worldId, LoadSceneMode.Additive);
		yield return StartCoroutine(WaitForSceneRoots());

		if (startCoreGame)
		{
			_worldMapRoot.Deactivate();
			SetUIScreensActive(false, _worldMapRoot.sceneRootObject);
			_coreGameRoot.Activate();
			_coreGameRoot.OnDidGetActivated();
			loadingCallbackHandler.onDidEndLoading();
		}
		else
		{
			_coreGameRoot.Deactivate();
			SetUIScreensActive(false, _coreGameRoot.sceneRootObject);
		}

		yield return StartCoroutine(HideLoadingScreenRoutine(loadingScreenController));
		loadingCallbackHandler.onDidRemoveLoadingScreen();
	}

	private IEnumerator SwitchWorldSceneRoutine(string newWorldId)
	{
		// Each world switch loads its own world loading screen, marked destroyWhenDone, instead of
		// the pool's shared loading screen.
		LoadingScreenController loadingScreenController =
			UIScreenLoader.Load<LoadingScreenController>("Generated/UIScreens/WorldLoadingScreen",
			                                            UIScreenOptions.DontDestroyOnLoad);		
		loadingScreenController.destroyWhenDone = true;
		yield return StartCoroutine(ShowLoadingScreenRoutine(loadingScreenController, newWorldId));

		// Unloads by the world id in the pool's current world config, so that config must still
		// name the old world at this point.
		UnloadScene(_worldMapRoot, _metaPool.currentWorldConfig.config.worldId);

		AsyncOperation asyncWorldLoading = SceneManager.LoadSceneAsync(newWorldId, LoadSceneMode.Additive);
		while (!asyncWorldLoading.isDone)
		{
			yield return new WaitForEndOfFrame();
		}

		yield return StartCoroutine(HideLoadingScreenRoutine(loadingScreenController));
	}

	/// <summary>
	/// The loading screen is fully visible before any root changes. The old root's UI is hidden
	/// before it is deactivated and unused assets are released. The new root is then activated,
	/// notified and its UI shown before loading is reported as ended. levelId only selects the
	/// loading hint.
	/// </summary>
	private IEnumerator SwitchActiveSceneRoutine(ASceneController from, ASceneController to, string newSceneName, LoadingCallbackHandler loadingCallbackHandler, string levelId = null)
	{
		loadingCallbackHandler.onDidStartLoading();
		LoadingScreenController loadingScreenController = _metaPool.loadingScreen.controller;
		yield return StartCoroutine(ShowLoadingScreenRoutine(loadingScreenController, newSceneName, levelId));

		SetUIScreensActive(false, from.sceneRootObject);
		from.Deactivate();
		Resources.UnloadUnusedAssets();

		to.Activate();
		to.OnDidGetActivated();
		SetUIScreensActive(true, to.sceneRootObject);
		loadingCallbackHandler.onDidEndLoading();

		yield return StartCoroutine(HideLoadingScreenRoutine(loadingScreenController));
		loadingCallbackHandler.onDidRemoveLoadingScreen();
	}

	private void UnloadScene(ASceneController sceneController, string worldId)
	{
		// Destroys this root's non-persistent UI screen entities, then unloads the scene by name
		// and releases unused assets.
		CloseUIScreens(sceneController.sceneRootObject);
		SceneManager.UnloadScene(worldId);
		Resources.UnloadUnusedAssets();
	}

	private IEnumerator ShowLoadingScreenRoutine(LoadingScreenController controller, string newSceneName, string levelId = null)
	{
		// The SceneLoading component holds the target scene name while the screen is shown;
		// HideLoadingScreenRoutine removes it once the screen is hidden.
		_metaPool.ReplaceSceneLoading(newSceneName);
		
		controller.ShowLoadingScreen(GetLoadingHint(levelId));

		// Polls once per frame, so a controller that never reports visible keeps the calling
		// coroutine waiting.
		while (!controller.isVisible)
		{
			yield return null;
		}
	}

	private LoadingHint GetLoadingHint(string levelId)
	{
		return _loadingScreenHelper.GetHint(_metaPool, levelId);
	}

	private IEnumerator HideLoadingScreenRoutine(LoadingScreenController controller)
	{
		controller.ExitLoadingScreen();

		while (!controller.isHidden)
		{
			yield return null;
		}

		_metaPool.RemoveSceneLoading();
	}

	private IEnumerator WaitForSceneRoots()
	{
		// Waits for the core root first, then the world root; each becomes non-null only through
		// the inspector or its setter.
		yield return StartCoroutine(WaitForCoreRoot());
		yield return StartCoroutine(WaitForWorldRoot());
		//give unity some extra frame to do some final scene initializations. Some
		//internal unity components work in LateUpdate. This could lead to unexpected behaviour. e.g. deactivate
		//component in awake but still component works correctly because of extra LateUpdate.
		yield return null;
	}

	private IEnumerator WaitForCoreRoot()
	{
		while (_coreGameRoot == null)
		{
			yield return null;
		}
	}

	private IEnumerator WaitForWorldRoot()
	{
		while (_worldMapRoot == null)
		{
			yield return null;
		}
	}

	public void HideWorldmap()
	{
		_worldMapRoot.Deactivate();
	}

	public void ShowWorldmap()
	{
		_worldMapRoot.Activate();
	}

	private void CloseUIScreens(GameObject root)
	{
		// Selects the UI screen entities tied to this root that are not DontDestroyOnLoad;
		// HasEntity skips any entity no longer in the pool when the loop reaches it.
		var uiScreenToBeRemoved = from e in _metaPool.GetGroup(MetaMatcher.UIScreenConfiguration).GetEntities()
			where e.uIScreenConfiguration.options != UIScreenOptions.DontDestroyOnLoad
			      && e.uIScreenConfiguration.sceneRoot == root
			select e;

		foreach (var uiScreen in uiScreenToBeRemoved)
		{
			if (_metaPool.HasEntity(uiScreen))
				_metaPool.DestroyEntity(uiScreen);
		}
	}

	/// <summary>
	/// Affects only screens tied to this root that are not DontDestroyOnLoad and have a live
	/// instance. When hiding, screens flagged removeOnSceneSwitch are destroyed and the rest are
	/// deactivated; when showing, every matching screen is activated.
	/// </summary>
	private void SetUIScreensActive(bool status, GameObject root)
	{
		var uiScreens = _metaPool.GetEntities(MetaMatcher.UIScreenConfiguration);

		foreach (var uiScreen in uiScreens)
		{
			bool validConfig = uiScreen.uIScreenConfiguration.options != UIScreenOptions.DontDestroyOnLoad 
				&& uiScreen.uIScreenConfiguration.sceneRoot == root
				&& uiScreen.uIScreen.instance != null;
			if(!validConfig)
				continue;
			
			//hack because logout has problems. some delayed destroying causes crash if hide command is received
			if (!status && uiScreen.uIScreen.instance.removeOnSceneSwitch)
			{
				_metaPool.DestroyEntity(uiScreen);
			}
			else
			{
				uiScreen.uIScreen.instance.gameObject.SetActive(status);
			}
		}
	}

	/// <summary>
	/// Chooses the funnel handler. A closed session won for the first time (previous node state not
	/// Won) gets the world-map handler, any other closed session gets the empty handler, any open
	/// session gets the core-game handler, and no session gets the empty handler.
	/// </summary>
	private LoadingCallbackHandler GetTrackingHandler()
	{
		if (_metaPool.hasGameSession && _metaPool.gameSession.state == GameSessionState.Close)
		{
			if (_metaPool.gameSession.result.outcome == Outcome.Won)
			{
				bool isFirstCompletion = _metaPool.gameSession.previousLevelNodeState.current !=
				                         LevelNodeState.States.Won;
				if (isFirstCompletion)
					return _worldGameCallbackHandler;
			}
		}
		else if (_metaPool.hasGameSession)
		{
			return _coreGameCallbackHandler;
		}
		return _emptyGameCallbackHandler;
	}

	/// <summary>
	/// Builds a GameSession from the config named "level_" + levelId. Nothing is replaced when that
	/// JSON is empty or no LevelNode in the current world has this level id.
	/// </summary>
	private void PrepareGameSession(GameSessionSourceEvent source, string levelId)
	{
		var unlockedCompanions = new HashSet<CompanionType>(_metaPool.companions.list);
		var companionLevelUnlocksSet = new HashSet<CompanionType>(); 
		var companionLevelLocksSet = new HashSet<CompanionType>();
				
		var levelJson = ConfigService.GetUncachedConfigJson("level_" + levelId);
		Level level = null;
		if (!levelJson.IsNullOrEmpty())
			level = Level.CreateLevelFromJson(levelJson);

		// CompanionFamily
		if(level != null)
		{
			if (level.allowedCompanionFamilies != null)
			{
				// For each allowed family: if any member is unlocked, the last unlocked member in
				// the family's order is granted; otherwise the first member is recorded as locked.
				// For example, family [A, B, C] with A and C unlocked grants C.
				foreach (var allowedFamily in level.allowedCompanionFamilies)
				{
					var allCompanions = allowedFamily.Key.GetCompanions();
					if (allCompanions.Any(c => unlockedCompanions.Contains(c)))
					{
						var unlockedCompanion = allCompanions.LastOrDefault(c => unlockedCompanions.Contains(c));
						companionLevelUnlocksSet.Add(unlockedCompanion);
					}
					else
					{
						companionLevelLocksSet.Add(allCompanions[0]);
					}
				}
			}
			
			// Create GameSession
			var seed = GameRandom.meta.RandomInt(0, int.MaxValue);
			var worldConfig = _metaPool.currentWorldConfig.config;

			var levelNode = worldConfig.nodes.Values.FirstOrDefault(n => n.type == WorldNodeType.LevelNode && ((LevelNode) n).levelId == levelId) as LevelNode;
			if (levelNode != null)
			{
				var levelNodeStates = _metaPool.playerStateService.instance.GetPlayerState().levelNodeStates;
				var rewards = levelNode.rewards;
				var nextLevels = levelNode.nextNodeIds;

				LevelNodeState levelNodeState;
				// A node already Won is replayed without rewards or next levels; a node with no
				// saved state gets a new LevelNodeState.
				if (levelNodeStates.ContainsKey(levelNode.nodeId))
				{
					levelNodeState = levelNodeStates[levelNode.nodeId];
					if (levelNodeState.current == LevelNodeState.States.Won)
					{
						rewards = null;
						nextLevels = null;
					}
				}
				else
				{
					levelNodeState = new LevelNodeState();
				}

				var configuredButTrappedCompanions = companionLevelLocksSet;
				NLog.Log.Info($"configuredButTrappedCompanions: {configuredButTrappedCompanions}");
				
				// The session starts in the Uninitialized state with the chosen seed and source
				// event.
				_metaPool.ReplaceGameSession(GameSessionState.Uninitialized, level,
					levelNode, companionLevelUnlocksSet.ToArray(), configuredButTrappedCompanions.ToArray(),
					null, nextLevels, rewards,
					new LevelNodeState(levelNodeState), seed, source);
			}
		}
	}
	#endregion
}

/// <summary>
/// Single meta-pool component holding the SceneLoader; it is set by SceneLoader.Init.
/// </summary>
[Meta]
[SingleEntity]
public class SceneLoaderComponent : IComponent
{
	public SceneLoader instance;
}

public static class SceneLoaderComponentExtension
{
	public static void LoadWorld(this SceneLoaderComponent component, string worldId)
	{
	}
}
