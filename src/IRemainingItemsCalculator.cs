/*
 * Initialised with world configs; returns remaining resource counts per string key for a given
 * player state.
 */
using System.Collections.Generic;

public interface IRemainingItemsCalculator
{
    void Initialize(List<IWorldConfig> configs);
    Dictionary<string, Dictionary<ResourceType, int>> GetRemainingResources(PlayerState playerState);
}
