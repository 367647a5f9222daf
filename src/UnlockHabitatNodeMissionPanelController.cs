/*
 * Drives a mission panel for unlocking a companion's habitat node. The title and icon come from
 * the companion named in the mission's additional data, and progress is recomputed whenever any
 * entity gains a previous habitat node state.
 */
using System.Linq;
using UnityEngine;

public class UnlockHabitatNodeMissionPanelController : AMissionPanelController
{
    Entitas.Entity _habitatNodeEntity;

    public UnlockHabitatNodeMissionPanelController(MissionComponent mission, MissionPanel view, Entitas.Pool metaPool, Entitas.Pool worldPool) : base(mission, view, metaPool, worldPool)
    {
        // The node is looked up only when the mission's world is the current one; otherwise the
        // field stays null, so there is no point of interest and the mission never shows as
        // fulfilled.
        if (metaPool.currentWorldConfig.config.worldId == mission.instance.observedWorldId)
            _habitatNodeEntity = worldPool.GetEntities(WorldMatcher.HabitatNode).FirstOrDefault(e => e.habitatNode.instance.nodeId == mission.observedWorldNodeId);

        // A missing "companion" entry throws from the dictionary indexer, and a name that is not
        // in CompanionType throws from Enum.Parse.
        var companionType = (CompanionType)System.Enum.Parse(typeof(CompanionType), mission.instance.additionalData["companion"]);

        string title = Localization.MissionUnlockhabitatnodeTitleWithCompanion(companionType.GetLocalizedName());
        // A type named Companion3_2 would turn the file suffix c1_1 into c3_2.
        string iconPath = "assets/assetbundlesources/worldmap/sprites_missions/ui_tex_imgiconmission_finishcompanionnode_c1_1.png".Replace("c1_1", companionType.ToString().Replace("Companion", "c"));
        var icon = Assets.GetAsset<Sprite>(iconPath);

        SetTitleAndIcon(title, icon);
        ShowResourceRequirements(false);
        UpdateProgress(false);
        UpdatePointsOfInterest();

        worldPool.GetGroup(WorldMatcher.PreviousHabitatNodeState).AddObserver(view, Entitas.GroupEventType.OnEntityAdded).OnChange += (entity) =>
        {
            UpdateProgress();
        };
    }

    protected override sealed void UpdatePointsOfInterest()
    {
        var poiList = new System.Collections.Generic.List<WorldNodeButton>();
        if (_habitatNodeEntity != null)
            poiList.Add(_habitatNodeEntity.worldNodeButtonLink.instance);
        UpdatePoiList(poiList);
        UpdateOverridePoiSize(GetOverridePoiSizesForPois(poiList));
    }

    protected override sealed void UpdateProgress(bool markChanges = true)
    {
        bool fullfilled = _habitatNodeEntity != null && _habitatNodeEntity.habitatNodeState.nodeState.current == TimerNodeState.States.Unlocked;
        UpdateFulfilled(fullfilled, fullfilled, false);
    }
}
