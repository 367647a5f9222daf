/*
 * Checks once at startup whether the player's saved progress was validated against the configured
 * economy version, both locally and as synchronized. If either differs, it logs and rebuilds
 * economy values from the available worlds. SetPool must supply the meta pool before Initialize
 * runs.
 */
using Entitas;
using NLog;

public class ValidatePlayerProgressionSystem : ISetPool, IInitializeSystem 
{
	GeneralConfig _generalConfig;
	Pool _metaPool;
	WorldUnlocksConfig _worldUnlocksConfig;
	
	public ValidatePlayerProgressionSystem (GeneralConfig generalConfig, WorldUnlocksConfig worldUnlocksConfig)
	{
		_generalConfig = generalConfig;
		_worldUnlocksConfig = worldUnlocksConfig;
	}
		
	public void SetPool(Pool metaPool)
	{
		_metaPool = metaPool;
	}

	public void Initialize()
	{
		var playerStateService = _metaPool.playerStateService.instance;
		var playerState = playerStateService.GetPlayerState();

		if (_generalConfig.economy_version != playerState.localValidatedEconomyVersion ||
		    _generalConfig.economy_version != playerState.synchronizedValidatedEconomyVersion) {
			
			Log.Info("Regenerate Resources");
		
			WorldsProgressHelper.RecalculateEconomyValues(playerState, _worldUnlocksConfig.GetAvailableWorlds(false), _generalConfig.economy_version);
		}
	}
}
