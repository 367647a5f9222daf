// Stand-in for Unity's UnityEngine.SceneManagement (SceneManager, LoadSceneMode). Scenes are
// not files here: the host registers a builder per scene name (SceneManager.RegisterBuilder, not
// Unity API) and loading a scene runs it. Names match case-insensitively.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<int, string> _loaded = new Dictionary<int, string>();
		static readonly List<Tuple<AsyncOperation, string, LoadSceneMode>> _pending = new List<Tuple<AsyncOperation, string, LoadSceneMode>>();
		static int _activeHandle;
		static int _buildingHandle;
		static int _nextHandle;

		public static void RegisterBuilder(string sceneName, Action build) { _builders[sceneName] = build; }

		internal static bool HasBuilder(string sceneName) { return _builders.ContainsKey(sceneName); }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			// Unlike Unity, where LoadScene completes only in the next frame, this stub builds the
			// scene at once, inside the call, and in Single mode destroys the scenes already
			// loaded before it builds the new one.
			if (Known(sceneName))
				Load(sceneName, mode);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

		// The scene is built at the start of the next frame.
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (!Known(sceneName))
				return null;
			var operation = new AsyncOperation();
			_pending.Add(Tuple.Create(operation, sceneName, mode));
			return operation;
		}

		[Obsolete("Use SceneManager.UnloadSceneAsync.")]
		public static bool UnloadScene(string sceneName)
		{
			var scene = _loaded.FirstOrDefault(s => string.Equals(s.Value, sceneName, StringComparison.OrdinalIgnoreCase));
			if (scene.Value == null)
				return false;
			Unload(scene.Key);
			return true;
		}

		static bool Known(string sceneName)
		{
			if (_builders.ContainsKey(sceneName))
				return true;
			Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
			return false;
		}

		internal static void FinishPendingLoads()
		{
			var pending = _pending.ToArray();
			_pending.Clear();
			foreach (var load in pending)
			{
				Load(load.Item2, load.Item3);
				load.Item1.isDone = true;
			}
		}

		static void Load(string sceneName, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
				foreach (var loaded in _loaded.Keys.ToArray())
					Unload(loaded);
			var handle = ++_nextHandle;
			_loaded[handle] = _builders.Keys.First(k => string.Equals(k, sceneName, StringComparison.OrdinalIgnoreCase));
			if (mode == LoadSceneMode.Single || _activeHandle == 0)
				_activeHandle = handle;
			var outer = _buildingHandle;
			_buildingHandle = handle;
			EngineLoop.BeginBuild();
			try
			{
				_builders[sceneName]();
				foreach (var root in Roots(handle))
					EngineLoop.FillBlankFields(root);
			}
			finally
			{
				_buildingHandle = outer;
				EngineLoop.EndBuild();
			}
		}

		static void Unload(int handle)
		{
			foreach (var root in Roots(handle))
				EngineLoop.DestroyNow(root);
			_loaded.Remove(handle);
			if (_activeHandle == handle)
				_activeHandle = _loaded.Keys.FirstOrDefault();
		}

		static GameObject[] Roots(int handle)
		{
			return EngineLoop.LiveGameObjects().Where(go => go.transform.parent == null && go._sceneHandle == handle).ToArray();
		}

		internal static int SceneForNewObject() { return _buildingHandle != 0 ? _buildingHandle : _activeHandle; }

		internal static void MoveToDontDestroyOnLoad(GameObject root) { root._sceneHandle = -1; }

		internal static void Clear()
		{
			_builders.Clear();
			_loaded.Clear();
			_pending.Clear();
			_activeHandle = _buildingHandle = _nextHandle = 0;
		}
	}
}
