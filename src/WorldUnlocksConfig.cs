/*
 * Maps world ids to unlock times that are compared against TimeService.UtcNow. A world counts as
 * available only if its scene can be loaded and its unlock time has passed; cheat mode, or asking
 * for locked worlds, skips only the time check.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Alsanor.UnityFramework;

public class WorldUnlocksConfig : Dictionary<string, System.DateTime>, IConfig
{
	public bool IsWorldAvailable(string worldId, bool cheatMode = false)
	{
		System.DateTime value;
		// An id that is not in the map is never available, even in cheat mode.
		if (TryGetValue(worldId, out value))
		{
			return Application.CanStreamedLevelBeLoaded(worldId) && (cheatMode || value <= TimeService.UtcNow);
		}
		return false;
	}

	public string[] GetAvailableWorlds(bool includeLockedWorlds = false)
	{
		return (from kv in this
			where Application.CanStreamedLevelBeLoaded(kv.Key) && (includeLockedWorlds || kv.Value <= TimeService.UtcNow)
			select kv.Key).ToArray();
	}
}
