/*
 * Runs the mission panel for finishing one bridge node on the world map. The constructor finds the
 * bridge entity whose node id matches the mission's observed node. It sets the title, icon and
 * positive-cost requirements, then subscribes to resource, modifier and timer-state group changes.
 * Each change re-runs UpdateProgress, which combines resource fulfilment with the bridge's timer
 * state to set fulfilment, choose which requirements to show and send funnel events.
 * UpdatePointsOfInterest picks the map buttons to highlight. While the bridge is Unlocked and paid
 * for, it gives the bridge's point of interest an action that moves the timer state to Finishing.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public class FinishBridgeNodeMissionPanelController : AMissionPanelController
{
    /// <summary>
    /// The bridge entity being observed, found once in the constructor.
    /// </summary>
    readonly Entity _bridgeNodeEntity = null;

    /// <summary>
    /// Written by UpdateProgress and read by UpdatePointsOfInterest, so progress must be computed
    /// before the POI actions are built; true only while the bridge is Unlocked and every cost is
    /// met.
    /// </summary>
    bool _waitingForFinishing = false;

    public FinishBridgeNodeMissionPanelController(
        MissionComponent mission,
        MissionPanel view,
        Pool metaPool,
        Pool worldPool
    ) : base(mission, view, metaPool, worldPool)
    {
        // First throws InvalidOperationException when no bridge node has the observed id, so the
        // panel cannot be built for an unknown node.
        _bridgeNodeEntity = worldPool.GetEntities(WorldMatcher.BridgeNode)
            .First(e => e.bridgeNode.instance.nodeId == mission.observedWorldNodeId);

        // The as-cast yields null when the linked button is not a BridgeNodeButton, and reading
        // bridgeView then throws.
        SetTitleAndIcon((_bridgeNodeEntity.worldNodeButtonLink.instance as BridgeNodeButton).bridgeView);

        // Zero-cost entries are dropped so only resources actually needed are listed; costs of {A:
        // 3, B: 0} become a single requirement A: 3.
        SetResourceRequirements(
            false,
            _bridgeNodeEntity.bridgeNode.instance.costs
                .Where(r => r.Value > 0)
                .ToArray()
        );

        // Modifier changes and previous-timer-state changes refresh only progress, while new
        // resources and new timer states below refresh both progress and points of interest.
        metaPool
            .GetGroup(MetaMatcher.ResourcesModifier)
            .AddObserver(view, GroupEventType.OnEntityAddedOrRemoved)
            .OnChange += entity => UpdateProgress();

        worldPool
            .GetGroup(Matcher.AllOf(
                WorldMatcher.PreviousTimerNodeState,
                WorldMatcher.BridgeNode
            ))
            .AddObserver(view, GroupEventType.OnEntityAddedOrRemoved)
            .OnChange += entity => UpdateProgress();

        metaPool.GetGroup(MetaMatcher.Resources)
            .AddObserver(view, GroupEventType.OnEntityAdded)
            .OnChange += (entity) =>
                {
                    UpdateProgress();
                    UpdatePointsOfInterest();
                };
        worldPool.GetGroup(Matcher.AllOf(
                WorldMatcher.TimerNodeState,
                WorldMatcher.BridgeNode
            ))
            .AddObserver(view, GroupEventType.OnEntityAdded)
            .OnChange += entity =>
                {
                    UpdateProgress();
                    UpdatePointsOfInterest();
                };

        // Passing false keeps the first display from being marked as a change.
        UpdateProgress(false);
        UpdatePointsOfInterest();
    }

    protected sealed override void UpdateProgress(bool markChanges = true)
    {
        // Every state read below needs the timer state component, so without one nothing is
        // updated.
        if (_bridgeNodeEntity == null || !_bridgeNodeEntity.hasTimerNodeState)
        {
            return;
        }

        bool resourcesFulfilled = UpdateResourceRequirements();
        bool timerComplete;
        UpdateTimer(
            _bridgeNodeEntity.GetTimerNodeState(), 
            _bridgeNodeEntity.GetTimerNodeStateCompleteTime(), 
            out timerComplete
        );
        // True only in the Unlocked state, before the timer has started and before it has
        // finished.
        var notTimerRunningAndNotFinished = _bridgeNodeEntity.timerNodeState.nodeState.current == TimerNodeState.States.Unlocked;
        // With the bridge Unlocked and all resources present, the mission is fulfilled. While the
        // timer runs and is not complete, it is not fulfilled whatever the resources. Finished or
        // a completed timer always counts as fulfilled.
        var fulfilled =
            (resourcesFulfilled && notTimerRunningAndNotFinished)
            || _bridgeNodeEntity.timerNodeState.nodeState.current ==
            TimerNodeState.States.Finished ||
            timerComplete;

        var showResourceRequirements = resourcesFulfilled && notTimerRunningAndNotFinished && !timerComplete;

        // OR-ing in timerComplete forces the change mark when the timer completes, even on the
        // initial call where markChanges is false.
        UpdateFulfilled(fulfilled, markChanges | timerComplete, showResourceRequirements);
        // The requirement list stays visible only while the bridge is Unlocked and the costs are
        // not yet covered.
        ShowResourceRequirements(notTimerRunningAndNotFinished && !showResourceRequirements);

        // The second argument is true when the entity has no previous timer state.
        TrackBridgeMissionFunnel(resourcesFulfilled, !_bridgeNodeEntity.hasPreviousTimerNodeState);

        _waitingForFinishing = resourcesFulfilled 
            && notTimerRunningAndNotFinished
            && _bridgeNodeEntity.timerNodeState.nodeState.current == TimerNodeState.States.Unlocked;
        // The list's state does not refresh by itself here, so the points of interest are rebuilt
        // explicitly.
        if(_waitingForFinishing)
        {
            // when waiting for finishing the activation of the the poi depends on !IsActive
            // the panel is only updated on confirm, so we have to manually update the list state
            UpdatePointsOfInterest();
        }
    }

    protected sealed override void UpdatePointsOfInterest()
    {
        // Resource sufficiency is read directly rather than from UpdateProgress, so this method
        // gives a result when called on its own from the constructor or an observer.
        var resourcesFulfilled = HasEnoughResources();
        var finishedState = _bridgeNodeEntity.timerNodeState.nodeState.current == TimerNodeState.States.Unlocked;
        // The bridge button is always at index 0, which the size override and the finishing action
        // rely on.
        List<WorldNodeButton> buttons = new List<WorldNodeButton>() { _bridgeNodeEntity.worldNodeButtonLink.instance};
        if (!resourcesFulfilled)
        {
            if(finishedState)
            {
                // Only when costs are unmet and the bridge is Unlocked are level nodes added:
                // visible, Unlocked ones whose rewards include any required resource key. A
                // missing resource A thus adds every such level node rewarding A.
                var levelNodes = worldPool
                    .GetGroup(WorldMatcher.LevelNode)
                    .GetEntities()
                    .Where(e => !e.isLevelNodeHidden
                                && e.levelNode.instance.rewards
                                    .Any(r => _requirements.Any(c => c.Key == r.Key))
                                && e.levelNodeState.nodeState.current == LevelNodeState.States.Unlocked
                    )
                    .Select(e => e.worldNodeButtonLink.instance);
                buttons.AddRange(levelNodes);
            }
        }

        UpdatePoiList(buttons);

        // Overrides the size of the point of interest at index 0, the bridge button.
        UpdateOverridePoiSize(new Dictionary<int, float>() { [0] = 2 });

        if(_waitingForFinishing)
        {
            Dictionary<int, System.Action> poiActions = new Dictionary<int, System.Action>();
            if(_waitingForFinishing)
            {
                // With enough resources no level nodes were added, so buttons.Count - 1 is 0 and
                // the action is tied to the bridge button.
                poiActions.Add(buttons.Count - 1, 
                    ()=>
                    {
                        var timerState = _bridgeNodeEntity.timerNodeState.nodeState;
                        timerState.current = TimerNodeState.States.Finishing;
                        // The changed state is written back through ReplaceTimerNodeState so
                        // Entitas raises its replace event and the timer-state group observers
                        // run.
                        _bridgeNodeEntity.ReplaceTimerNodeState(timerState);
                    });
            }
            UpdateAdditionalPoiActions(poiActions);
        }
    }

    /// <summary>
    /// A bridge whose view is a Tier01Ladder gets the ladder title and icon; any other view keeps
    /// the default pair.
    /// </summary>
    public void SetTitleAndIcon(ABridgeView bridgeView)
    {
        var title = Localization.missionFinishbridgenodeTitle;
        var iconName =
            "assets/assetbundlesources/worldmap/sprites_missions/ui_tex_imgiconmission_finishbridgenode.png";
        if (bridgeView is Tier01Ladder)
        {
            title = Localization.missionFinishbridgenodeTitleLadder;
            iconName = "assets/assetbundlesources/worldmap/sprites_missions/ui_tex_imgiconmission_finishbridgenode_ladder.png";
        }
        var icon = Assets.GetAsset<Sprite>(iconName);
        SetTitleAndIcon(title, icon);
    }

    /// <summary>
    /// The precondition event is sent only when resources are met and the entity has no previous
    /// timer state. The unlock-start and unlocked events are sent on every call while the state is
    /// TimerRunning or Finished respectively.
    /// </summary>
    private void TrackBridgeMissionFunnel(bool enoughResources, bool isUpdated)
    {
        if (enoughResources)
        {
            if (isUpdated)
            {
                Tracker.instance.FunnelTracker()
                .TrackMissionBridge(
                    "mission_{bridge}_precondition_met", 
                    _bridgeNodeEntity.bridgeNode.instance.nodeId
                );
            }
        }
        
        if (_bridgeNodeEntity.timerNodeState.nodeState.current == TimerNodeState.States.TimerRunning)
        {
            Tracker.instance.FunnelTracker()
                .TrackMissionBridge(
                    "mission_{bridge}_unlock_start", 
                    _bridgeNodeEntity.bridgeNode.instance.nodeId
                );
        }

        if (_bridgeNodeEntity.timerNodeState.nodeState.current == TimerNodeState.States.Finished)
        {
            Tracker.instance.FunnelTracker()
                .TrackMissionBridge("{bridge}_unlocked", 
                    _bridgeNodeEntity.bridgeNode.instance.nodeId);
        }
    }
}
