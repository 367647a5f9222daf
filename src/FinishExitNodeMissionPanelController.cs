/*
 * Runs the mission panel for finishing the exit node. The constructor finds the exit node entity
 * by the observed node id, sets its positive costs as requirements, and subscribes to resource,
 * modifier and timer-state changes. UpdateProgress computes fulfilment from resources and the exit
 * node's timer state and, unlike the other controllers in this document, always rebuilds points of
 * interest itself. UpdatePointsOfInterest ranks level nodes around the exit button. Once a timer
 * state other than the enum default exists, it attaches an action that sets the state to
 * Finishing.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public class FinishExitNodeMissionPanelController : AMissionPanelController
{
    /// <summary>
    /// First throws when no exit node has the observed id, so the field is non-null after
    /// construction.
    /// </summary>
    readonly Entity _exitNodeEntity = null;

    public FinishExitNodeMissionPanelController(
        MissionComponent mission,
        MissionPanel view,
        Pool metaPool,
        Pool worldPool
    ) : base(mission, view, metaPool, worldPool)
    {
        _exitNodeEntity = worldPool.GetEntities(WorldMatcher.ExitNode)
            .First(e => e.exitNode.instance.nodeId == mission.observedWorldNodeId);

        var exitNode = _exitNodeEntity.exitNode.instance;

        var title = Localization.missionFinishexitnodeTitle;
        var iconName = "assets/assetbundlesources/worldmap/sprites_missions/ui_tex_imgiconmission_hotairballoon.png";
        var icon = Assets.GetAsset<Sprite>(iconName);
        SetTitleAndIcon(title, icon);

        SetResourceRequirements(
            false,
            exitNode.costs
                .Where(r => r.Value > 0)
                .ToArray()
        );

        metaPool
            .GetGroup(MetaMatcher.Resources)
            .AddObserver(view, GroupEventType.OnEntityAdded)
            .OnChange += entity =>
                {
                    UpdateProgress();
                    UpdatePointsOfInterest();
                };
        worldPool.GetGroup(Matcher.AllOf(
                WorldMatcher.TimerNodeState,
                WorldMatcher.ExitNode
            ))
            .AddObserver(view, GroupEventType.OnEntityAdded)
            .OnChange += entity =>
                {
                    UpdateProgress();
                    UpdatePointsOfInterest();
                };

        metaPool
            .GetGroup(MetaMatcher.ResourcesModifier)
            .AddObserver(view, GroupEventType.OnEntityAddedOrRemoved)
            .OnChange += entity => UpdateProgress();

        worldPool
            .GetGroup(Matcher.AllOf(
                WorldMatcher.PreviousTimerNodeState,
                WorldMatcher.ExitNode
            ))
            .AddObserver(view, GroupEventType.OnEntityAddedOrRemoved)
            .OnChange += entity => UpdateProgress();

        UpdateProgress(false);
        UpdatePointsOfInterest();
    }

    protected sealed override void UpdateProgress(bool markChanges = true)
    {
        // The update is skipped only when the node has no timer state and the player holds no
        // ItemM at all.
        var hasResources = HasAtLeastOnExitItem();
        if (!_exitNodeEntity.hasTimerNodeState && !hasResources)
        {
            return;
        }

        bool resourcesFulfilled = UpdateResourceRequirements();
        // False also when the node has no timer state yet.
        bool notTimerRunningAndNotFinished =
             _exitNodeEntity.hasTimerNodeState &&
             _exitNodeEntity.timerNodeState.nodeState.current == TimerNodeState.States.Unlocked;
        bool timerComplete = false;
        if (_exitNodeEntity.hasTimerNodeState)
        {
            UpdateTimer(
                _exitNodeEntity.GetTimerNodeState(), 
                _exitNodeEntity.GetTimerNodeStateCompleteTime(), 
                out timerComplete
            );
        }

        // Precedence groups this as (resources met and Unlocked) or (timer state present and
        // Finished) or timer complete.
        var fulfilled = (resourcesFulfilled && notTimerRunningAndNotFinished) || _exitNodeEntity.hasTimerNodeState &&
               _exitNodeEntity.timerNodeState.nodeState.current == TimerNodeState.States.Finished || timerComplete;

        // Unlike the sibling controllers, resourcesFulfilled is passed as the third argument
        // directly, without the Unlocked condition.
        UpdateFulfilled(fulfilled, timerComplete | markChanges, resourcesFulfilled);
        // Requirements appear only while costs are unmet and at least one ItemM is held. Met costs
        // hide them, and so does holding zero ItemM.
        if(resourcesFulfilled)
        {
            ShowResourceRequirements(false);
        }
        else
        {
            if(HasAtLeastOnExitItem())
            {
                ShowResourceRequirements(true);
            }
            else
            {
                ShowResourceRequirements(false);
            }
        }

        UpdatePointsOfInterest();
    }
    
    /// <summary>
    /// True when the ItemM resource count is above zero.
    /// </summary>
    bool HasAtLeastOnExitItem()
    {
        return metaPool.GetResource(ResourceType.ItemM) > 0;
    }

    protected sealed override void UpdatePointsOfInterest()
    {
        var levelNodes = worldPool.GetGroup(WorldMatcher.LevelNode).GetEntities();
        // The pois list read below is filled by this call, with the exit button passed in
        // alongside the level nodes.
        SetRankedPois(levelNodes, false, _exitNodeEntity.worldNodeButtonLink.instance);
        // The finishing action is offered only once a timer state exists whose value differs from
        // the enum's default.
        if (_exitNodeEntity.hasTimerNodeState &&
            _exitNodeEntity.timerNodeState.nodeState.current != default(TimerNodeState.States))
        {
            Dictionary<int, System.Action> poiActions = new Dictionary<int, System.Action>();
            // Keyed to the last index in pois after ranking.
            poiActions.Add(pois.Count - 1, 
                ()=>
                {
                    var timerState = _exitNodeEntity.timerNodeState.nodeState;
                    timerState.current = TimerNodeState.States.Finishing;
                    _exitNodeEntity.ReplaceTimerNodeState(timerState);
                });
            UpdateAdditionalPoiActions(poiActions);
        }
    }
}
