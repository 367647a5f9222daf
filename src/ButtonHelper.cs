/*
 * Static handlers for the world map's Show Me and Play buttons, which pick a target and move the
 * camera to it. Show Me works out which cost entries the player cannot yet cover. It pans to a
 * level in this world that yields them, or else offers to switch to another started world that
 * still has them. Play asks PlayButtonAlgorithm for the level with the most needed resources. When
 * there is none and no hidden levels remain, it falls back to the world's exit node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using Entitas;

public static class ButtonHelper
{
    public static void HandleShowMeButtonClicked(Pool worldPool, Pool metaPool, Dictionary<ResourceType, int> costs) {
        // Keeps only cost entries the player holds too little of; for example, costs {A:3, B:1}
        // with 1 A and 2 B give [A].
        var neededResources = costs
            .Where(rq => metaPool.GetResource(rq.Key) < rq.Value)
            .Select(kv => kv.Key)
            .ToArray();

        // A null result means no level in the current world offers any of the needed resources.
        var levelWithResource = ShowMeButtonAlgorithm.instance.FindNextLevelForResources(worldPool, neededResources, ShowMeButtonAlgorithm.ResultBias.Items);

        if (levelWithResource == null) {
            LeadPlayerToOtherWorldWithResources(metaPool, neededResources);
        } else {
            LeadPlayerToNode(worldPool, levelWithResource, GameSessionSourceEvent.ShowMeButton);
        }
    }

    public static void HandlePlayButtonClicked(Pool worldPool) {
        var neededResources = PlayButtonAlgorithm.instance.GetCurrentlyNeededItems(worldPool);

        var levelWithResources = PlayButtonAlgorithm.instance.GetLevelWithMostNeededResources(worldPool, neededResources);

        if (levelWithResources == null) {
            // While hidden levels exist, a missing level does nothing, and the player is only sent
            // to the exit once every level is revealed.
            if (!HasHiddenLevels(worldPool)) {
                LeadPlayerToExitNode(worldPool, GameSessionSourceEvent.PlayButton);
            }
        } else {
            LeadPlayerToNode(worldPool, levelWithResources, GameSessionSourceEvent.PlayButton);
        }
    }

    private static bool HasHiddenLevels(Pool worldPool) {
        return worldPool.GetEntities(WorldMatcher.LevelNodeHidden).Count() > 0;
    }

    private static void LeadPlayerToNode(Pool worldPool, Entity node, GameSessionSourceEvent sourceEvent) {
        var cameraFocualsOptions = new CameraFocusOptions { showLevelInfoPopup = true, gameSessionSourceEvent = sourceEvent, showTimerNodePopup = true };
        // Pans over 0.5 seconds to the node's button and asks for its level info or timer popup,
        // tagged with the button that caused it.
        worldPool.ReplaceCameraFocus(node.worldNodeButtonLink.instance, 0f, 0.5f, cameraFocualsOptions);
    }

    private static void LeadPlayerToExitNode(Pool worldPool, GameSessionSourceEvent sourceEvent) {
        var node = FindExitNode(worldPool);
        if (node == null) {
            // Logs and stops without moving the camera when no exit node exists.
            Log.Error("This world seems to have no exit node. WorldId: {0}", Pools.meta.currentWorldConfig.config.worldId);
            return;
        }

        LeadPlayerToNode(worldPool, node, sourceEvent);
    }

    private static Entity FindExitNode(Pool worldPool) {
        var exitNodes = worldPool.GetEntities(WorldMatcher.ExitNode);
        if (exitNodes.Length == 0) {
            return null;
        }
        // Several exit nodes would be allowed; only the first returned is used.
        return exitNodes[0];
    }

    private static void LeadPlayerToOtherWorldWithResources(Pool metaPool, ResourceType[] neededResources) {
        var playerState = metaPool.playerStateService.instance.GetPlayerState();

        var remainingWorldResources =
            RemainingItemsCalculator.instance.GetRemainingResources(playerState);

        // A null result means no started, available, non-current world still offers a needed
        // resource.
        var resourceWorldCombination = FirstWorldWithAnyResource(remainingWorldResources, neededResources, metaPool);

        if (resourceWorldCombination != null) {
            SwitchToOtherWorld(metaPool, resourceWorldCombination.Item1, resourceWorldCombination.Item2, neededResources);
        } else {
            Log.Warn("Unable to find any world for resource");
        }
    }

    /// <summary>
    /// Returns the first world, in sorted id order, that the player has started, that is available,
    /// that is not the current world, and that still has a positive remaining count of a needed
    /// resource. The resource paired with it is the first match in neededResources order, so the
    /// caller's order decides ties.
    /// </summary>
    private static Tuple<string, ResourceType> FirstWorldWithAnyResource(Dictionary<string, Dictionary<ResourceType, int>> remainingResources, ResourceType[] neededResources, Pool metaPool) {
        var remainingResourcesList = remainingResources.ToList();
        // remainingResources is a dictionary, which is an unordered collection, so it needs to be deterministically sorted
        remainingResourcesList.Sort(CompareWorldResources);
        var worldProgresses = metaPool.playerStateService.instance.GetPlayerState().worldProgresses;
        foreach (var worldAndResources in remainingResourcesList) {
            var world = worldAndResources.Key;
            
            // Only worlds that have been started can be linked to
            var hasWorldBeenPlayed = worldProgresses.ContainsKey(world);
            if(!hasWorldBeenPlayed) continue;
            
            var resourcesForWorld = worldAndResources.Value;

            ResourceType? resource = null;
            foreach (var neededResource in neededResources) {
                // A present key with count 0 does not count as offering the resource.
                if (resourcesForWorld.ContainsKey(neededResource) && resourcesForWorld[neededResource] > 0) {
                    resource = neededResource;
                    break;
                }
            }

            if (resource != null
                && ConfigService.GetConfig<WorldUnlocksConfig>().IsWorldAvailable(world, false)
                && world != metaPool.currentWorldConfig.config.worldId) {
                return Tuple.Create(world, resource.Value);
            }
        }

        return null;
    }

    private static int CompareWorldResources(KeyValuePair<string, Dictionary<ResourceType, int>> a, KeyValuePair<string, Dictionary<ResourceType, int>> b) {
        // Orders worlds by their id strings so the choice stays the same from run to run.
        return string.Compare(a.Key, b.Key);
    }

    private static void SwitchToOtherWorld(Pool metaPool, string worldId, ResourceType resource, ResourceType[] neededResources) {
        CrossWorldMissionPopupController popup = UIScreenLoader.Load<CrossWorldMissionPopupController>("Generated/UIScreens/CrossWorldMissionPopup");
        string worldName = Localization.GetContent(worldId + ".name");
        string localizedBody = Localization.CrossworldshowmeBodyWithWorldname(worldName);
        popup.SetBodyText(localizedBody);
        // Nothing happens until the player confirms; cancelling leaves the current world
        // untouched.
        popup.onConfirm += () => {
            // Only one pending marker can exist, so a leftover one from an earlier switch is
            // logged and dropped before the new one is set.
            if (metaPool.hasShowMeLevelAfterSwitchingWorlds) {
                Log.Warn("MetaPool already has a ShowMeLevelAfterSwitchingWorlds-component from world: {0}", metaPool.showMeLevelAfterSwitchingWorlds.sourceWorldId);
                metaPool.RemoveShowMeLevelAfterSwitchingWorlds();
            }
            // Records the source world and the needed resources before the scene switch, so the
            // next world can act on them after loading.
            metaPool.SetShowMeLevelAfterSwitchingWorlds(metaPool.currentWorldConfig.config.worldId, neededResources);
            metaPool.sceneLoader.instance.SwitchWorldScene(worldId);
        };
    }
}
