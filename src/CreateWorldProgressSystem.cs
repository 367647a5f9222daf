/*
 * On initialize, makes sure the player state holds a progress record for the current world,
 * generating one only when none exists. Regenerate fills a dictionary with resources it finds
 * already claimed. Any entries there mean resources were collected before any progress record
 * existed, which is logged as a warning before the new record is stored.
 */
using Alsanor.Services.ErrorAnalytics;
using Entitas;
using System.Collections.Generic;

public class CreateWorldProgressSystem : IInitializeSystem
{
    readonly PlayerState _playerState;
    readonly WorldConfig _currentWorldConfig;

    public CreateWorldProgressSystem(PlayerState playerState, WorldConfig currentWorldConfig)
    {
        _playerState = playerState;
        _currentWorldConfig = currentWorldConfig;
    }

    public void Initialize()
    {
        // Existing progress is left untouched, so this generates at most once per world id.
        if (!_playerState.worldProgresses.ContainsKey(_currentWorldConfig.worldId))
        {
            WorldProgressGenerator generator = new WorldProgressGenerator(_currentWorldConfig);
            var alreadyClaimed = new Dictionary<ResourceType, int>();
            WorldProgress progress = generator.Regenerate(_playerState, ref alreadyClaimed);
            if (alreadyClaimed.Count > 0)
            {
                Log.Warning(
                    "Missing WorldProgress",
                        string.Format("Resources seem already collected from {0} but no WorldProgress was created before.", _currentWorldConfig.worldId),
                    null
                );
            }
            _playerState.worldProgresses.Add(_currentWorldConfig.worldId, progress);
        }
    }
}
