/*
 * Fills a mission panel for unlocking a companion node. The title and icon come from the mission's
 * "companion" entry and observed world node id. The panel shows an empty requirement list, and its
 * single point of interest is the world node button of the matching companion node entity.
 * Progress updates do nothing.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Entitas;
using UnityEngine;

public class UnlockCompanionNodeMissionPanelController : AMissionPanelController {
    readonly MissionComponent _mission;

    public UnlockCompanionNodeMissionPanelController(
        MissionComponent mission,
        MissionPanel view,
        Pool metaPool,
        Pool worldPool
    ) : base(mission, view, metaPool, worldPool) {
        _mission = mission;
        UpdateTitleAndIcon();
        // Passes an empty requirement list, so no resource panels are shown.
        SetResourceRequirements(false, new KeyValuePair<ResourceType, int>[0]);
        UpdatePointsOfInterest();
    }

    protected sealed override void UpdatePointsOfInterest() {
        var companionNodeEntities = worldPool.GetEntities(WorldMatcher.CompanionNode);
        // Takes the first companion node whose node id equals the observed one; if none matches,
        // the point-of-interest list is cleared.
        var desiredCompanionEntity = companionNodeEntities.FirstOrDefault(e => e.companionNode.instance.nodeId == _mission.instance.observedWorldNodeId);
        if (desiredCompanionEntity == null) {
            UpdatePoiList(null);
            return;
        }
        var list = new List<WorldNodeButton>();
        list.Add(desiredCompanionEntity.worldNodeButtonLink.instance);
        UpdatePoiList(list);
        UpdateOverridePoiSize(GetOverridePoiSizesForPois(list));
    }

    protected sealed override void UpdateProgress(bool markChanges = true) {
    }

    private void UpdateTitleAndIcon() {
        // Enum.Parse throws if the stored value is not a CompanionType name.
        var targetCompanion = (CompanionType)Enum.Parse(typeof(CompanionType), _mission.instance.additionalData["companion"]);
        var companionName = GetCompanionName(targetCompanion);
        var title = Localization.MissionUnlockcompanionnodeTitleWithCompanion(companionName);
        // Replaces the "c1_1" segment of the path with the observed node id, giving each node its
        // own icon asset.
        var path = "assets/assetbundlesources/worldmap/sprites_missions/ui_tex_imgiconmission_finishcompanionnode_c1_1.png".Replace("c1_1", _mission.instance.observedWorldNodeId);
        var sprite = Assets.GetAsset<Sprite>(path);
        SetTitleAndIcon(title, sprite);
    }

    static string GetCompanionName(CompanionType companion) {
        var fullText = companion.GetLongNameTextkey();
        // Uses the long name when it has localized content, otherwise the short name.
        return Localization.HasContent(fullText) ? Localization.GetContent(fullText) : Localization.GetContent(companion.GetNameTextkey());
    }
}
