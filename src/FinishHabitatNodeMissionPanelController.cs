/*
 * Runs the mission panel for finishing a habitat upgrade up to a target level read from the
 * mission data. A habitat in the current world is tracked through its entity, one in another world
 * through a HabitatNodeState snapshot from the player state. UpdateProgress counts the upgrade as
 * done once the state is non-default and the level has reached the target. It caches timer and
 * upgrade flags and rebuilds points of interest only when fulfilment changed or the timer runs.
 * UpdatePointsOfInterest offers level nodes while resources are short. For a local habitat it
 * attaches an action that starts the upgrade timer or, while the timer runs, clicks the habitat
 * button.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public class FinishHabitatNodeMissionPanelController : AMissionPanelController
{
    /// <summary>
    /// For habitats in the own world the entity is available, 
    /// for other worlds an observed HabitatState is available
    /// </summary>
    Entity _habitatNodeEntity = null;
    /// <summary>
    /// Snapshot read once in the constructor; nothing here refreshes it.
    /// </summary>
    HabitatNodeState _observedHabitatNodeState =  null;

    /// <summary>
    /// Target upgrade level; int.Parse throws FormatException when the stored text is not an
    /// integer.
    /// </summary>
    int _upgradeLevel = 0;

    /// <summary>
    /// These three flags are cached by UpdateProgress for UpdatePointsOfInterest.
    /// </summary>
    bool _timerComplete = false;
    bool _upgradeDone = false;
    bool _timerRunning = false;

    public FinishHabitatNodeMissionPanelController(
        MissionComponent missionComponent,
        MissionPanel view,
        Pool metaPool,
        Pool worldPool
    ) : base(missionComponent, view, metaPool, worldPool)
    {

        if (metaPool.currentWorldConfig.config.worldId == missionComponent.instance.observedWorldId)
        {
            // FirstOrDefault leaves the entity null when no habitat has the observed id, where the
            // sibling controllers use First and throw.
            _habitatNodeEntity = worldPool.GetEntities(WorldMatcher.HabitatNode)
                .FirstOrDefault(e => e.habitatNode.instance.nodeId == missionComponent.observedWorldNodeId);
        }
        else
        {
            _observedHabitatNodeState = metaPool.playerStateService.instance
                .GetPlayerState().habitatNodeStates[missionComponent.observedWorldNodeId];
        }
        _upgradeLevel = int.Parse(missionComponent.instance.additionalData["upgrade_level"]);

        var habName = Localization.GetContent("habitat.name." + missionComponent.instance.additionalData["habitatId"]);
        var companionFamily = (CompanionFamily) System.Enum.Parse(
            typeof(CompanionFamily), 
            missionComponent.instance.additionalData["companion_family"]
        );
        // Only the first companion of the family is used for the title and icon.
        var firstCompanion = companionFamily.GetCompanions()[0];
        // Target levels 0 and 1 use the companion-based title; higher targets use the habitat
        // name.
        var title = _upgradeLevel <= 1 ?
            Localization.MissionFinishhabitatnodeTitle0WithCompanion(firstCompanion.GetLocalizedName())
            :Localization.MissionFinishhabitatnodeTitle1WithHabitat(habName);
            
        // The c1_1 segment becomes the companion's enum name with Companion replaced by c.
        var iconName =
            "assets/assetbundlesources/worldmap/sprites_missions/ui_tex_imgiconmission_finishcompanionnode_c1_1.png"
            .Replace("c1_1", firstCompanion.ToString().Replace("Companion","c"));
        var icon = Assets.GetAsset<Sprite>(iconName);
        SetTitleAndIcon(title, icon);

        SetResourceRequirements(
            false,
            missionComponent.instance.costs
                .Where(rq => rq.Value > 0)
                .ToArray()
        );

        metaPool
        .GetGroup(MetaMatcher.Resources)
        .AddObserver(view, GroupEventType.OnEntityAdded)
        .OnChange += (entity) =>
        {
            UpdateProgress();
            UpdatePointsOfInterest();
        };

        // This group holds every habitat node state, so a change on any habitat refreshes this
        // panel.
        worldPool
            .GetGroup(WorldMatcher.HabitatNodeState)
            .AddObserver(view, GroupEventType.OnEntityAdded)
            .OnChange += (entity) =>
                    {
                        UpdateProgress();
                        UpdatePointsOfInterest();
                    };

        metaPool
            .GetGroup(MetaMatcher.ResourcesModifier)
            .AddObserver(view, GroupEventType.OnEntityAddedOrRemoved)
            .OnChange += entity => UpdateProgress();

        worldPool
            .GetGroup(WorldMatcher.PreviousHabitatNodeState)
            .AddObserver(view, GroupEventType.OnEntityAddedOrRemoved)
            .OnChange += entity => UpdateProgress();

        UpdateProgress(false);
        UpdatePointsOfInterest();
    }

    protected sealed override void UpdateProgress(bool markChanges = true)
    {
        // The base fulfilled value is captured before UpdateFulfilled can change it, for the
        // comparison at the end.
        var oldFulfilled = fulfilled;
        bool resourcesFulfilled = UpdateResourceRequirements();
        bool timerComplete;
        bool upgradeDone;
        bool timerRunning;
        if (_habitatNodeEntity != null)
        {
            // With a target of 2 and a non-default state, level 2 or above counts as done and
            // level 1 does not.
            upgradeDone = (_habitatNodeEntity.GetTimerNodeState() != default(TimerNodeState.States))
                && !(_habitatNodeEntity.GetHabitatNodeStateUpgradeLevel() < _upgradeLevel);
            timerRunning = _habitatNodeEntity.habitatNodeState.nodeState.current == TimerNodeState.States.TimerRunning;
            UpdateTimer(
                _habitatNodeEntity.GetTimerNodeState(), 
                _habitatNodeEntity.GetTimerNodeStateCompleteTime(), 
                out timerComplete
            );
        }
        else
        {
            upgradeDone = (_observedHabitatNodeState.current != default(TimerNodeState.States))
                && !(_observedHabitatNodeState.upgradeLevel < _upgradeLevel);
            timerRunning = _observedHabitatNodeState.current == TimerNodeState.States.TimerRunning;
            UpdateTimer(
                _observedHabitatNodeState.current, 
                _observedHabitatNodeState.completeTime, 
                out timerComplete
            );
        }

        _timerComplete = timerComplete;
        _timerRunning = timerRunning;
        _upgradeDone = upgradeDone;

        // Any of these makes the mission fulfilled: resources met while no timer runs, the upgrade
        // done, or the timer complete.
        var nowFulfilled = (resourcesFulfilled && !timerRunning)
                         || upgradeDone || timerComplete;

        var showResourceRequirements = resourcesFulfilled && !timerRunning;

        UpdateFulfilled(nowFulfilled, timerComplete | markChanges, showResourceRequirements);
        // Requirements show only while the upgrade is not done, no timer runs and costs are still
        // unmet.
        ShowResourceRequirements(!upgradeDone && !timerRunning && !showResourceRequirements);

        // Rebuilding only on a fulfilment change or a running timer avoids redoing the list on
        // every unrelated resource change.
        if (fulfilled != oldFulfilled || _timerRunning)
        {
            UpdatePointsOfInterest();
        }
    }

    protected sealed override void UpdatePointsOfInterest()
    {
        // Precedence groups this as (enough resources and no timer running) or upgrade done or
        // timer complete.
        var activatePois = HasEnoughResources() && !_timerRunning || _upgradeDone || _timerComplete;
        // Level nodes are offered only when the mission is not fulfilled by these flags and no
        // timer runs.
        Entity[] levelNodes = (!activatePois && !_timerRunning) 
            ? worldPool.GetGroup(WorldMatcher.LevelNode).GetEntities() 
            : new Entity[0];

        int buttonId = 0;
        if (_habitatNodeEntity != null)
        {
            buttonId = SetDefaultPois(levelNodes, false, false, _habitatNodeEntity.worldNodeButtonLink.instance);
        }
        else
        {
            buttonId = SetDefaultPois(levelNodes, false, false);
        }

        Dictionary<int, System.Action> poiActions = new Dictionary<int, System.Action>();
        // Reads the base fulfilled value set by UpdateProgress; the action goes on the last index
        // returned by SetDefaultPois.
        if(fulfilled && _habitatNodeEntity != null)
        {
            poiActions.Add(buttonId - 1, 
                ()=>
                {
                    var timerState = _habitatNodeEntity.habitatNodeState.nodeState;
                    // Writing StartTimerDelayed through ReplaceHabitatNodeState raises the Entitas
                    // replace event so habitat state observers react.
                    timerState.current = TimerNodeState.States.StartTimerDelayed;
                    _habitatNodeEntity.ReplaceHabitatNodeState(timerState);
                });
        }
        // While the timer runs and no start action was added, the last point of interest forwards
        // to the habitat button's own click; the ContainsKey check keeps the start action when
        // both apply.
        if(_habitatNodeEntity != null &&
            _habitatNodeEntity.GetTimerNodeState() == TimerNodeState.States.TimerRunning
            && !poiActions.ContainsKey(buttonId -1)
        )
        {
            poiActions[buttonId - 1] =
                ()=> _habitatNodeEntity.worldNodeButtonLink.instance.OnClick();
        }
        UpdateAdditionalPoiActions(poiActions);
    }
}
