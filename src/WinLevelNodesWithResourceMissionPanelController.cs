/*
 * Fills a mission panel for winning level nodes that need resources. The helper reports how much
 * of each resource the level nodes still need. Which of Resource1 and Resource2 appear chooses the
 * title and icon once, at construction. Progress is then recomputed whenever a LevelNodeState
 * entity is added. The mission counts as fulfilled when every needed amount is zero; until then
 * the requirements are shown as totals and default points of interest are set.
 */
using System;
using System.Linq;

using Entitas;
using UnityEngine;

public class WinLevelNodesWithResourceMissionPanelController : AMissionPanelController {

    public WinLevelNodesWithResourceMissionPanelController(
        MissionComponent mission,
        MissionPanel view,
        Pool metaPool,
        Pool worldPool
    ) : base(mission, view, metaPool, worldPool) {
        var entities = WinLevelNodesWithResourceHelper.GetLevelNodeEntities(worldPool);
        var resources = WinLevelNodesWithResourceHelper.GetNeededResources(entities);

        string title = GetMissionTitle(resources.Keys.ToArray());
        Sprite icon = GetMissionIcon(resources.Keys.ToArray());
        SetTitleAndIcon(title, icon);

        // The first computation passes markChanges false; later ones from the observer use the
        // default true.
        UpdateProgress(false);

        // The observer is registered with the view as its owner.
        worldPool.GetGroup(WorldMatcher.LevelNodeState).AddObserver(view, GroupEventType.OnEntityAdded).OnChange += (entity) => {
            UpdateProgress();
        };
    }

    protected override void UpdateProgress(bool markChanges = true) {
        var entities = WinLevelNodesWithResourceHelper.GetLevelNodeEntities(worldPool);
        var resources = WinLevelNodesWithResourceHelper.GetNeededResources(entities);

        // An empty resource map also counts as fulfilled, since All is true for no elements.
        bool fulfilled = resources.All(kv => kv.Value == 0);
        UpdateFulfilled(fulfilled, false, false);

        // Total-only mode; null is passed once fulfilled instead of the remaining amounts.
        SetResourceRequirements(true, fulfilled ? null : resources.ToArray());

        if (!fulfilled) {
            SetDefaultPois(entities, true, true);
        }
    }

    protected override void UpdatePointsOfInterest() {
    }

    /// <summary>
    /// Missing Resource2 picks the Resource1 title, else missing Resource1 picks the Resource2
    /// title, else the combined title; an empty array therefore gets the Resource1 title.
    /// </summary>
    static string GetMissionTitle(ResourceType[] existingResources) {
        string title = Localization.missionWinlevelnodeswithresourceTitleResource1Resource2;
        if (!existingResources.Contains(ResourceType.Resource2)) {
            title = Localization.missionWinlevelnodeswithresourceTitleResource1;
        } else if (!existingResources.Contains(ResourceType.Resource1)) {
            title = Localization.missionWinlevelnodeswithresourceTitleResource2;
        }
        return title;
    }

    /// <summary>
    /// Follows the same presence rule as the title, so an empty array also gets the Resource1 icon.
    /// </summary>
    static Sprite GetMissionIcon(ResourceType[] existingResources) {
        if (!existingResources.Contains(ResourceType.Resource2)) {
            return Assets.GetAsset<Sprite>("assets/assetbundlesources/worldmap/sprites_missions/ui_tex_imgiconmission_winlevelnodeswithresource_resource1.png");
        } else if (!existingResources.Contains(ResourceType.Resource1)) {
            return Assets.GetAsset<Sprite>("assets/assetbundlesources/worldmap/sprites_missions/ui_tex_imgiconmission_winlevelnodeswithresource_resource2.png");
        }
        return Assets.GetAsset<Sprite>("assets/assetbundlesources/worldmap/sprites_missions/ui_tex_imgiconmission_winlevelnodeswithresource_resource1_2.png");
    }
}
