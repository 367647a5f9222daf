/*
 * Drives a mission panel for unlocking an exit node. It finds the exit node entity the mission
 * observes, shows a fixed title and icon without resource requirements, and points at that node.
 * Progress is recomputed each time an exit node gains a previous timer state.
 */
using System.Linq;
using UnityEngine;

public class UnlockExitNodeMissionPanelController : AMissionPanelController
{
    Entitas.Entity _exitNodeEntity;

    public UnlockExitNodeMissionPanelController(MissionComponent mission, MissionPanel view, Entitas.Pool metaPool, Entitas.Pool worldPool) : base(mission, view, metaPool, worldPool)
    {   
        // FirstOrDefault leaves this null when no exit node matches, which gives no point of
        // interest and a panel that never shows as fulfilled.
        _exitNodeEntity = worldPool.GetEntities(WorldMatcher.ExitNode).FirstOrDefault(e => e.exitNode.instance.nodeId == mission.observedWorldNodeId);

        string title = Localization.missionUnlockexitnodeTitle;
        var icon = Assets.GetAsset<Sprite>("assets/assetbundlesources/worldmap/sprites_missions/ui_tex_imgiconmission_hotairballoon.png");

        SetTitleAndIcon(title, icon);
        ShowResourceRequirements(false);
        UpdateProgress(false);
        UpdatePointsOfInterest();

        worldPool.GetGroup(Entitas.Matcher.AllOf(WorldMatcher.PreviousTimerNodeState, WorldMatcher.ExitNode)).AddObserver(view, Entitas.GroupEventType.OnEntityAdded).OnChange += (entity) =>
        {
            UpdateProgress();
        };
    }

    protected override sealed void UpdatePointsOfInterest()
    {
        var poiList = new System.Collections.Generic.List<WorldNodeButton>();
        if (_exitNodeEntity != null)
            poiList.Add(_exitNodeEntity.worldNodeButtonLink.instance);

        UpdatePoiList(poiList);
        UpdateOverridePoiSize(GetOverridePoiSizesForPois(poiList));
    }

    protected override sealed void UpdateProgress(bool markChanges = true)
    {
        // Fulfilled only when the node's current timer state is exactly Unlocked.
        bool fullfilled = _exitNodeEntity != null && _exitNodeEntity.timerNodeState.nodeState.current == TimerNodeState.States.Unlocked;
        UpdateFulfilled(fullfilled, fullfilled, false);
    }
}
