/*
 * Runs the mission panel for finishing a companion node that may sit in the current world or in
 * another one. For the current world it works on the node's entity and subscribes to its
 * timer-state groups. Otherwise it reads a TimerNodeState snapshot from the player state, and only
 * resource and modifier changes trigger refreshes. UpdateProgress derives fulfilment from
 * resources and the timer state and caches the flags that UpdatePointsOfInterest reads afterwards.
 * When the local node is Unlocked and paid for, the node's point of interest gets an action that
 * sets its timer state to Finishing.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public class FinishCompanionNodeMissionPanelController : AMissionPanelController
{
    /// <summary>
    /// Set only when the mission observes the current world; otherwise null and
    /// _observedTimerNodeState is used instead.
    /// </summary>
    readonly Entity _companionNodeEntity = null;

    /// <summary>
    /// Snapshot read once in the constructor for another world's node; no observer here refreshes
    /// it.
    /// </summary>
    TimerNodeState _observedTimerNodeState = null;

    /// <summary>
    /// This and the next two flags are cached by UpdateProgress for UpdatePointsOfInterest and keep
    /// their last values when UpdateProgress returns early.
    /// </summary>
    bool _timerComplete = false;

    bool _notTimerRunningAndNotFinished = false;
    bool _nodeFinished = false;

    /// <summary>
    /// True only while the local or observed node is Unlocked and every cost is met.
    /// </summary>
    bool _waitingForFinishing = false;

    public FinishCompanionNodeMissionPanelController(
        MissionComponent mission,
        MissionPanel view,
        Pool metaPool,
        Pool worldPool
    ) : base(mission, view, metaPool, worldPool)
    {
        // Comparing the loaded world's id with the mission's observed world decides between the
        // live entity and the stored snapshot.
        if (metaPool.currentWorldConfig.config.worldId == mission.instance.observedWorldId)
        {
            // First throws when no companion node has the observed id.
            _companionNodeEntity = worldPool.GetEntities(WorldMatcher.CompanionNode)
                .First(e => e.companionNode.instance.nodeId == mission.observedWorldNodeId);
        }
        else
        {
            // The dictionary indexer throws KeyNotFoundException if the player state has no entry
            // for this node id.
            _observedTimerNodeState = metaPool.playerStateService.instance
                .GetPlayerState().companionNodeStates[mission.observedWorldNodeId];
        }

        // Enum.Parse throws ArgumentException when the stored companion name is not a
        // CompanionType member.
        var companion = (CompanionType)System.Enum.Parse(typeof(CompanionType), mission.instance.additionalData["companion"]);

        var companionName = GetCompanionName(companion);
        var title = Localization.MissionFinishcompanionnodeTitleWithCompanion(companionName);
        // The c1_1 segment of the template path is replaced by the observed node id, so each node
        // id selects its own icon file.
        var iconName =
            "assets/assetbundlesources/worldmap/sprites_missions/ui_tex_imgiconmission_finishcompanionnode_c1_1.png"
            .Replace("c1_1",mission.instance.observedWorldNodeId);
        var icon = Assets.GetAsset<Sprite>(iconName);
        SetTitleAndIcon(title, icon);

        // Only costs above zero become requirements.
        SetResourceRequirements(
            false,
            mission.instance.costs
                .Where(r => r.Value > 0)
                .ToArray()
        );

        metaPool.GetGroup(MetaMatcher.Resources)
            .AddObserver(view, GroupEventType.OnEntityAdded)
            .OnChange += (entity) =>
                   {
                        UpdateProgress();
                        UpdatePointsOfInterest();
                   };

        metaPool.GetGroup(MetaMatcher.ResourcesModifier)
                .AddObserver(view, GroupEventType.OnEntityAddedOrRemoved)
                .OnChange += entity => UpdateProgress();

        // Timer-state observers are attached only for a local node, because another world's node
        // has no entity in this pool.
        if (_companionNodeEntity != null)
        {
            worldPool
                .GetGroup(Matcher.AllOf(
                    WorldMatcher.TimerNodeState,
                    WorldMatcher.CompanionNode
                ))
                .AddObserver(view, GroupEventType.OnEntityAdded)
                .OnChange += entity =>
                    {
                        UpdateProgress();
                        UpdatePointsOfInterest();
                    };

            worldPool
                .GetGroup(Matcher.AllOf(
                    WorldMatcher.PreviousTimerNodeState,
                    WorldMatcher.CompanionNode
                ))
                .AddObserver(view, GroupEventType.OnEntityAddedOrRemoved)
                .OnChange += entity => UpdateProgress();
        }


        UpdateProgress(false);
        UpdatePointsOfInterest();
    }

    /// <summary>
    /// If the power-name lookup returns its own text key unchanged, the plain companion name key is
    /// used instead.
    /// </summary>
    static string GetCompanionName(CompanionType companion)
    {
        var name = Localization.GetContent(companion.GetPowerNameTextkey());
        if (name == companion.GetPowerNameTextkey())
        {
            name = Localization.GetContent(companion.GetNameTextkey());
        }
        return name;
    }


    protected sealed override void UpdateProgress(bool markChanges = true)
    {
        bool resourcesFulfilled = UpdateResourceRequirements();
        bool timerComplete;
        bool notTimerRunningAndNotFinished;
        bool nodeFinished;
        // The local entity with a timer state takes precedence, then the snapshot. With neither,
        // nothing is updated and the cached flags stay as they were.
        if (_companionNodeEntity != null && _companionNodeEntity.hasTimerNodeState)
        {
            notTimerRunningAndNotFinished = _companionNodeEntity.timerNodeState.nodeState.current == TimerNodeState.States.Unlocked;
            nodeFinished = _companionNodeEntity.timerNodeState.nodeState.current == TimerNodeState.States.Finished;
            UpdateTimer(
                _companionNodeEntity.GetTimerNodeState(), 
                _companionNodeEntity.GetTimerNodeStateCompleteTime(), 
                out timerComplete
            );
        }
        else if (_observedTimerNodeState != null)
        {
            notTimerRunningAndNotFinished = _observedTimerNodeState.current == TimerNodeState.States.Unlocked;
            nodeFinished = _observedTimerNodeState.current == TimerNodeState.States.Finished;
            UpdateTimer(
                _observedTimerNodeState.current, 
                _observedTimerNodeState.completeTime, 
                out timerComplete
            );
        }
        else
        {
            return;
        }

        _timerComplete = timerComplete;
        _notTimerRunningAndNotFinished = notTimerRunningAndNotFinished;
        _nodeFinished = nodeFinished;

        // Unlocked with all resources, a completed timer, or a Finished node each make the mission
        // fulfilled; a running, incomplete timer does not.
        var fulfilled = (resourcesFulfilled && notTimerRunningAndNotFinished) 
            || timerComplete 
            || nodeFinished;

        var showResourceRequirements = resourcesFulfilled && notTimerRunningAndNotFinished;

        // The | with timerComplete forces the change mark on completion even when markChanges is
        // false.
        UpdateFulfilled(fulfilled, timerComplete | markChanges, showResourceRequirements);
        // Requirements stay visible only while the node is Unlocked and costs are still unmet.
        ShowResourceRequirements(!showResourceRequirements && notTimerRunningAndNotFinished);

        _waitingForFinishing = notTimerRunningAndNotFinished && resourcesFulfilled;
        if(_waitingForFinishing)
        {
            // when waiting for finishing the activation of the the poi depends on !IsActive
            // the panel is only updated on confirm, so we have to manually update the list state
            UpdatePointsOfInterest();
        }
    }

    protected sealed override void UpdatePointsOfInterest()
    {
        // Because && binds tighter than ||, this reads as (enough resources and Unlocked) or timer
        // complete or finished, mirroring the fulfilment rule.
        var activatePois = HasEnoughResources() && _notTimerRunningAndNotFinished || _timerComplete || _nodeFinished;
        // Level nodes are offered only while the node is Unlocked and the mission is not yet
        // fulfilled; otherwise an empty array is passed.
        Entity[] levelNodes = (!activatePois && _notTimerRunningAndNotFinished)
            ? worldPool.GetGroup(WorldMatcher.LevelNode).GetEntities()
            : new Entity[0];

        int pois = 0;
        if (_companionNodeEntity != null)
        {
            pois = SetDefaultPois(levelNodes, false, false, _companionNodeEntity.worldNodeButtonLink.instance);
            Dictionary<int, System.Action> poiActions = new Dictionary<int, System.Action>();
            if(_waitingForFinishing)
            {
                // The finishing action is keyed to pois - 1, the last index counted by
                // SetDefaultPois.
                poiActions.Add(pois - 1, 
                    ()=>
                    {
                        var timerState = _companionNodeEntity.timerNodeState.nodeState;
                        timerState.current = TimerNodeState.States.Finishing;
                        _companionNodeEntity.ReplaceTimerNodeState(timerState);
                    });
            }
            // Also called with an empty dictionary when not waiting for finishing.
            UpdateAdditionalPoiActions(poiActions);
        }
        else
        {
            // A node in another world has no button here, so only level nodes are passed and no
            // actions are set.
            pois = SetDefaultPois(levelNodes, false, false);
        }
    }
}
