/*
 * Tracks discovered zone ids and zones about to be discovered, with helpers that test a zone
 * against those lists.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator;

[World, SingleEntity]
public class DiscoveredZonesComponent : IComponent
{
    public List<string> zoneIds;
    public List<string> upcomingZoneIds;
}

public static class DiscoveredZonesComponentExtensions
{
    public static bool IsDiscovered(this DiscoveredZonesComponent component, string zondeId)
    {
		return component.zoneIds.Contains(zondeId);
    }

    public static bool IsOrIsGoingToBeDiscovered(this DiscoveredZonesComponent component, string zondeId)
    {
        // Checks discovered zones first, then upcoming ones; both lists must be non-null.
        return component.zoneIds.Contains(zondeId) || component.upcomingZoneIds.Contains(zondeId);
    }
}
