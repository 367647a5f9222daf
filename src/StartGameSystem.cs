/*
 * On initialization, records a loading funnel event and loads five streaming asset bundles from
 * the "hd" set. When they arrive, it prepares the player's current world and hands control to the
 * SceneLoader. The world comes from saved state or, if that is empty, from the first entry of the
 * unlocks config. Missing world progress is generated, and the world config is stored in the pool.
 * LoadInitialScenes starts the core game at the world's start level only for a player with no won
 * level. Exceptions in this setup are caught and logged, while asset bundle failures only log a
 * warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using NLog;
using Promises;

public class StartGameSystem : ISetPool, IInitializeSystem
{	
	private Pool _metaPool;

	public void SetPool(Pool metaPool)
	{
		_metaPool = metaPool;
	}

	public void Initialize()
	{
		var assetBundles = new []{ "common", "companioncollection", "coregame", "missions", "resourceprefabs" };
		Tracker.instance.TrackFunnel("start_loading");

		var assetsLoading = Assets.LoadStreamingAssetBundlesAsync("hd", assetBundles);
		assetsLoading.OnFulfilled += OnAssetsLoaded;
		assetsLoading.OnFailed += OnAssetsError;
	}

	void OnAssetsLoaded(AssetBundleCache[] abcs)
	{
		Log.Info("Loaded " + abcs.Length + " Assetbundles");
		// Initialize PlayerState
		try
		{
			var playerState = _metaPool.playerStateService.instance.GetPlayerState();

			var world = !playerState.currentWorld.IsNullOrEmpty()
				? playerState.currentWorld
				: ConfigService.GetConfig<WorldUnlocksConfig>().First().Key;
			var worldConfig = ConfigService.GetUncachedConfig<WorldConfig>(world);

			var generalConfig = ConfigService.GetConfig<GeneralConfig>();
			var active_economy_version = generalConfig.economy_version;

			playerState.currentWorld = world;
			playerState.localValidatedEconomyVersion = active_economy_version;
			playerState.synchronizedValidatedEconomyVersion = active_economy_version;

			if (playerState.worldProgresses.ContainsKey(world) == false)
			{
				var initialWorldGenerator = new WorldProgressGenerator(worldConfig);

				var collectedResources = new Dictionary<ResourceType, int> ();
				// Regenerate fills collectedResources by ref. Any entry means resources were
				// recorded as collected in this world without existing progress; this is logged as
				// a warning, and the new progress is still stored.
				var initialWorldProgress = initialWorldGenerator.Regenerate (playerState, ref collectedResources);
				if (collectedResources.Count > 0)
				{
					Alsanor.Services.ErrorAnalytics.Log.Warning (
						"Missing WorldProgress", 
						string.Format("Resources seem already collected from {0} but no WorldProgress was created before.", world));
				}
				playerState.worldProgresses.Add(world, initialWorldProgress);
			}

			// Set before LoadInitialScenes, because session preparation and world switching read
			// currentWorldConfig from the pool.
			_metaPool.ReplaceCurrentWorldConfig(worldConfig);

			if (playerState.lastWonLevelId.IsNullOrEmpty())
			{
				Tracker.instance.TrackFunnel("end_loading_screen");
				// The start node is cast to LevelNode; any other node type throws, and the
				// exception ends in the catch.
				var levelId = ((LevelNode) worldConfig.nodes[worldConfig.startNodeId]).levelId;
				_metaPool.sceneLoader.instance.LoadInitialScenes(playerState.currentWorld, levelId);
			}
			else
			{
				_metaPool.sceneLoader.instance.LoadInitialScenes(playerState.currentWorld);
			}			
		}
		catch (Exception e)
		{
			Log.Error(e.ToString());
		}		
	}

	private void OnAssetsError(Exception error)
	{
		Alsanor.Services.ErrorAnalytics.Log.Warning ("Could not load assetBundle! " + error);
	}
}
