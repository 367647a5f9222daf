/*
 * Records each player move to the session file and exposes the session info to error analytics.
 * Initialize creates and saves the session, so a file exists before any move, then subscribes to
 * the pool's Input and GameOver groups. Each added Input entity is written out through the record
 * service. The first GameOver entity unsubscribes both handlers, so no further moves are recorded.
 */
using Entitas;
using System.Collections.Generic;
using Alsanor.Services.ErrorAnalytics;

public class RecordInputSystem : IInitializeSystem, ISetPool {

	public const string ERROR_ANALYTICS_KEY_CURRENT_LEVEL = "CurrentLevelInfo";
	public const string ERROR_ANALYTICS_KEY_INPUTS = "Inputs";

	LevelSessionRecordService _recordService;
	GameSessionComponent _gameSession;
	Pool _corePool;

	public RecordInputSystem (LevelSessionRecordService recordService, GameSessionComponent gameSession) {
		_recordService = recordService;
		_gameSession = gameSession;
	}

	public void SetPool (Pool corePool) {
		_corePool = corePool;
	}

	public void Initialize () {
		// The record takes its level, level id and companions from the game session and its seed
		// from GameRandom.core.
		var info = _recordService.InitializeNewSession (_gameSession.level, _gameSession.levelNode.levelId, GameRandom.core.seed, _gameSession.companions);
		_recordService.SaveSession ();
		RegisterListener ();

		// The inputs argument is the record's own list, so moves added later land in the object
		// that was registered.
		RegisterErrorAnalytics (info.info, info.inputs);
	}

	/// <summary>
	/// The component argument is cast straight to InputComponent. This assumes the group only fires
	/// for Input.
	/// </summary>
	void OnInputAdded (Group group, Entity entity, int index, IComponent component) {
		var inputComponent = (InputComponent)component;
		_recordService.RecordInput (inputComponent.from, inputComponent.to);
	}

	void OnGameOver (Group group, Entity entity, int index, IComponent component) {
		UnregisterListener ();
	}

	void RegisterListener () {
		_corePool.GetGroup (CoreMatcher.Input).OnEntityAdded += OnInputAdded;
		_corePool.GetGroup (CoreMatcher.GameOver).OnEntityAdded += OnGameOver;
	}
	void UnregisterListener () {
		_corePool.GetGroup (CoreMatcher.Input).OnEntityAdded -= OnInputAdded;
		_corePool.GetGroup (CoreMatcher.GameOver).OnEntityAdded -= OnGameOver;
	}

	void RegisterErrorAnalytics (LevelSessionInfo info, List<string> inputList) {
		ErrorAnalytics.RegisterObjectToSerialize (ERROR_ANALYTICS_KEY_CURRENT_LEVEL, info);
		ErrorAnalytics.RegisterObjectToSerialize (ERROR_ANALYTICS_KEY_INPUTS, inputList);
	}
}
