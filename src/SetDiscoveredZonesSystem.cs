/*
 * Builds the world pool's lists of discovered and upcoming zones from the timer states of bridge
 * nodes, then keeps those lists current as bridges finish. Initialize starts from the start node's
 * zone and adds the zones behind every finished bridge. It then marks as upcoming each
 * undiscovered zone reachable through an unfinished bridge that sits in a discovered zone. Finally
 * it subscribes HandleBridgeFinished, which extends the same lists and also unlocks the zones in
 * the player's saved world progress. SetPool must run before Initialize.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class SetDiscoveredZonesSystem : ISetPool, IInitializeSystem
{
    Pool _worldPool;

    readonly WorldConfig _worldConfig;
    readonly Pool _metaPool;

    public SetDiscoveredZonesSystem(WorldConfig config, Pool metaPool)
    {
        _worldConfig = config;
        _metaPool = metaPool;
    }

    public void SetPool(Pool worldPool)
    {
        _worldPool = worldPool;
    }

    public void Initialize()
    {
        IWorldNode startNode = _worldConfig.nodes[_worldConfig.startNodeId];

        // The start node's zone counts as discovered even when no bridge has finished.
        List<string> discoveredZones = new List<string> { startNode.zoneId };

        IEnumerable<Entity> finishedBridgeNodeEntities = _worldPool.GetEntities(WorldMatcher.BridgeNode).Where(e => e.timerNodeState.nodeState.current == TimerNodeState.States.Finished);
        foreach (var finishedBridgeNodeEntity in finishedBridgeNodeEntities)
        {
            foreach (var nextNodeId in finishedBridgeNodeEntity.bridgeNode.instance.nextNodeIds)
            {
                IWorldNode nextWorldNode = _worldConfig.nodes[nextNodeId];
                discoveredZones.AddIfNotAlreadyPresent(nextWorldNode.zoneId);
            }
        }

        List<string> upcomingZoneIds = new List<string>();

        // Example: if discovered zone A has an unfinished bridge to zone B, then B is upcoming. An
        // unfinished bridge located in undiscovered zone B contributes nothing.
        IEnumerable<Entity> availableBridgeNodes = _worldPool.GetEntities(WorldMatcher.BridgeNode)
            .Where(e => e.timerNodeState.nodeState.current != TimerNodeState.States.Finished && discoveredZones.Contains(e.bridgeNode.instance.zoneId));
        foreach (var bridgeNodeEntity in availableBridgeNodes)
        {
            foreach (var nextNodeId in bridgeNodeEntity.bridgeNode.instance.nextNodeIds)
            {
                IWorldNode nextWorldNode = _worldConfig.nodes[nextNodeId];

                if (!discoveredZones.Contains(nextWorldNode.zoneId))
                {
                    upcomingZoneIds.AddIfNotAlreadyPresent(nextWorldNode.zoneId);
                }
            }
        }

        _worldPool.SetDiscoveredZones(discoveredZones, upcomingZoneIds);
        // Subscribing only after SetDiscoveredZones means the handler can rely on the
        // discoveredZones component already existing.
        _worldPool.GetGroup(Matcher.AllOf(WorldMatcher.TimerNodeState, WorldMatcher.BridgeNode)).OnEntityAdded += HandleBridgeFinished;
    }

    void HandleBridgeFinished(Group group, Entity entity, int index, IComponent component)
    {
        // Only a bridge that is now Finished changes the lists. Any other event from this group is
        // ignored.
        if (entity.hasBridgeNode && entity.timerNodeState.nodeState.current == TimerNodeState.States.Finished)
        {
            // These are the list objects held by the pool's component. They are edited in place
            // and then handed back to ReplaceDiscoveredZones.
            List<string> discoveredZones = _worldPool.discoveredZones.zoneIds;
            List<string> upcomingZoneIds = _worldPool.discoveredZones.upcomingZoneIds;

            // Each newly reached zone is also recorded in this world's saved progress: it is added
            // to unlockedZones and removed from lockedZones.
            WorldProgress worldProgress = _metaPool.playerStateService.instance.GetPlayerState().worldProgresses[_worldConfig.worldId];

            foreach (var nextNodeId in entity.bridgeNode.instance.nextNodeIds)
            {
                IWorldNode nextWorldNode = _worldConfig.nodes[nextNodeId];
                discoveredZones.AddIfNotAlreadyPresent(nextWorldNode.zoneId);
                worldProgress.unlockedZones.AddIfNotAlreadyPresent(nextWorldNode.zoneId);

                if (worldProgress.lockedZones.Contains(nextWorldNode.zoneId))
                {
                    worldProgress.lockedZones.Remove(nextWorldNode.zoneId);
                }

                if (upcomingZoneIds.Contains(nextWorldNode.zoneId))
                {
                    upcomingZoneIds.Remove(nextWorldNode.zoneId);
                }
            }

            // Upcoming zones are recomputed against the enlarged discovered list. New entries are
            // added, and existing entries are not cleared.
            IEnumerable<Entity> availableBridgeNodes = _worldPool.GetEntities(WorldMatcher.BridgeNode)
            .Where(e => e.timerNodeState.nodeState.current != TimerNodeState.States.Finished && discoveredZones.Contains(e.bridgeNode.instance.zoneId));
            foreach (var bridgeNodeEntity in availableBridgeNodes)
            {
                foreach (var nextNodeId in bridgeNodeEntity.bridgeNode.instance.nextNodeIds)
                {
                    IWorldNode nextWorldNode = _worldConfig.nodes[nextNodeId];

                    if (!discoveredZones.Contains(nextWorldNode.zoneId))
                    {
                        upcomingZoneIds.AddIfNotAlreadyPresent(nextWorldNode.zoneId);
                    }
                }
            }

            // Replace is used instead of Add because Initialize has already set the component.
            _worldPool.ReplaceDiscoveredZones(discoveredZones, upcomingZoneIds);
        }
    }
}
