/*
 * The game's scenes, built by code in place of Unity's scene files: one builder per scene name that
 * src/Scenes.cs names, registered with the Unity stand-in's SceneManager. Each builder makes the
 * scene's root objects and sets the fields the editor would have wired; the stand-in gives the
 * other serialized fields blank values. A world scene gets a node button (with a collider, so a tap
 * finds it) for each node of its world's config, laid out on the map's ground.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneBuilders
{
	// Each world named in world_unlocks gets a scene; the stand-in loads only registered scenes.
	public static void Register(string projectRoot)
	{
		SceneManager.RegisterBuilder(Scenes.GetSceneName(Scenes.Init), BuildInitScene);
		SceneManager.RegisterBuilder(Scenes.GetSceneName(Scenes.CoreGame), BuildCoreGameScene);
		SceneManager.RegisterBuilder(Scenes.GetSceneName(Scenes.ForceUpdate), BuildForceUpdateScene);
		var worldUnlocks = JObject.Parse(File.ReadAllText(Path.Combine(projectRoot, "Assets/StreamingAssets/Configs/world_unlocks.json")));
		foreach (var world in worldUnlocks.Properties())
		{
			SceneManager.RegisterBuilder(world.Name, () => BuildWorldScene(world.Name));
		}
	}

	// The folder holding Assets/ and Game.csproj, above the working directory or the program.
	public static string FindProjectRoot()
	{
		foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				if (Directory.Exists(Path.Combine(dir.FullName, "Assets")) && File.Exists(Path.Combine(dir.FullName, "Game.csproj")))
					return dir.FullName;
		throw new DirectoryNotFoundException("no folder with Assets/ and Game.csproj above " + Directory.GetCurrentDirectory());
	}

	static void BuildInitScene()
	{
		new GameObject("MetaGameController").AddComponent<MetaGameController>();
		var audioPlayer = new GameObject("AudioPlayer").AddComponent<AudioPlayer>();
		audioPlayer.musicSource = Child(audioPlayer.transform, "Music").AddComponent<AudioSource>();
		audioPlayer.fxAudioSources = Enumerable.Range(0, 4)
			.Select(i => Child(audioPlayer.transform, "Fx" + i).AddComponent<AudioSource>()).ToArray();
		new GameObject("ServerTimeService").AddComponent<ServerTimeService>();
		new GameObject("GoogleAnalytics").AddComponent<GoogleAnalyticsV4Bridge>();
		new GameObject("InitFacebook").AddComponent<InitFacebook>();
	}

	// CoreGameController hides the scene's root in its Awake and builds the level when the root is
	// shown again; the objects it then needs (the cameras) come before it, so they have woken up,
	// and the time controller and the position highlight, which watch the level's pool, and the
	// companion panel, set up once the level is built, after it, so they wake once, when the root
	// is shown.
	static void BuildCoreGameScene()
	{
		var root = new GameObject("CoreGame");
		var mainCamera = Child(root.transform, "Main Camera").AddComponent<Camera>();
		mainCamera.gameObject.tag = "MainCamera";
		mainCamera.orthographic = true;
		mainCamera.gameObject.AddComponent<CoreGameCameraController>();
		mainCamera.gameObject.AddComponent<ShakeController>();
		Child(root.transform, "Camera").AddComponent<Camera>();

		var input = Child(root.transform, "CoreGameInputController").AddComponent<CoreGameInputController>();
		input.cam = mainCamera;
		input.dragThreshold = 0.5f;

		var controller = Child(root.transform, "CoreGameController").AddComponent<CoreGameController>();
		Wire(controller, "_sceneRootObject", root);
		Child(root.transform, "CoreGameTimeController").AddComponent<CoreGameTimeController>();
		var companionPanel = Child(root.transform, "CompanionPanel").AddComponent<CompanionPanelController>();
		Wire(companionPanel, "companionSlots", Enumerable.Range(0, 8).Select(i => Child(companionPanel.transform, "Slot" + i).transform).ToArray());
		Wire(controller, "_companionPanelController", companionPanel);
		var positionHighlight = Child(root.transform, "PositionHighlightController").AddComponent<PositionHighlightController>();
		positionHighlight._positionHighlightMaskPrefab = Resources.Load<GameObject>("CoreGame/PositionHighlightMask");
	}

	static void BuildWorldScene(string worldId)
	{
		var root = new GameObject(worldId);
		var controller = root.AddComponent<WorldMapController>();
		Wire(controller, "_worldId", worldId);
		Wire(controller, "_sceneRootObject", root);
		root.AddComponent<WorldMapStateController>();

		// The camera rig looks down on the map at 45 degrees; the nodes stand on the ground in its range,
		// which zoomed out keeps 5 units from its sides (the default 20 is the whole width of the range).
		var cameraController = Child(root.transform, "WorldMapCameraController").AddComponent<WorldMapCameraController>();
		cameraController.maxZoomPadding = 5f;
		cameraController.gameObject.tag = "CameraController";
		cameraController.transform.localEulerAngles = new Vector3(45f, 0f, 0f);
		cameraController.camera = Child(cameraController.transform, "WorldMapCamera").AddComponent<Camera>();
		cameraController.camera.gameObject.tag = "MainCamera";

		var nodes = ConfigService.GetUncachedConfig<WorldConfig>(worldId).nodes.Values.ToArray();
		for (var i = 0; i < nodes.Length; i++)
		{
			var buttonObject = Child(root.transform, nodes[i].nodeId);
			buttonObject.transform.position = new Vector3(i % 4 * 4f - 6f, 0f, 15f + i / 4 * 8f);
			buttonObject.AddComponent<MeshCollider>();
			var button = (WorldNodeButton)buttonObject.AddComponent(ButtonType(nodes[i].type));
			button.nodeId = nodes[i].nodeId;
			if (button is BridgeNodeButton bridge)
			{
				bridge.bridgeView = Child(buttonObject.transform, "BridgeView").AddComponent<PhysicalBridgeView>();
				buttonObject.AddComponent<BridgeNodeButtonHelperBehaviour>();
			}
			if (button is CompanionNodeButton companionButton)
			{
				// The companion waiting at the node, named after its type as the companion prefabs are.
				var companion = Child(buttonObject.transform, ((CompanionNode)nodes[i]).companion.ToString()).AddComponent<CompanionController>();
				Child(companion.transform, "Surrounding").AddComponent<CompanionSurroundingController>();
				companionButton.companionController = companion;
			}
		}
	}

	static void BuildForceUpdateScene()
	{
		new GameObject("ForceUpdate").AddComponent<ForceUpdateController>();
	}

	static Type ButtonType(WorldNodeType type)
	{
		switch (type)
		{
			case WorldNodeType.LevelNode: return typeof(LevelNodeButton);
			case WorldNodeType.HabitatNode: return typeof(HabitatNodeButton);
			case WorldNodeType.CompanionNode: return typeof(CompanionNodeButton);
			case WorldNodeType.BridgeNode: return typeof(BridgeNodeButton);
			default: return typeof(ExitNodeButton);
		}
	}

	static GameObject Child(Transform parent, string name)
	{
		var child = new GameObject(name);
		child.transform.SetParent(parent, false);
		return child;
	}

	// Sets a serialized field the code keeps private (in the class or a base class), as the
	// editor's wiring does.
	static void Wire(object target, string field, object value)
	{
		var type = target.GetType();
		while (type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic) == null)
			type = type.BaseType;
		type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
