/*
 * Rewrites the world-map animation flow when a configured bridge node unlocks, stepping through
 * the queue heads FocusUnlockedWorldNodeWithHighestPriority, ShowWorldNodesUnlockAnimation and
 * ShowMissionSlider. The focus step finds the bridge and points at it. The unlock step saves and
 * removes the queue and runs UnlockBridgeRoutine, which shows the mission in the slider with a
 * companion dialog and returns the queue through ResumeFlow. The next ShowMissionSlider step runs
 * ShowMapDialogRoutine, which ends with FinishFlow. The fields carry the bridge entity, the config
 * and a tab modifier between these steps, so they must happen in that order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public class TutorialModifyBridgeUnlockFlowSystem : ISetPool, IReactiveSystem
{
    Pool _worldPool;

    readonly Dictionary<string, UnlockBridgeTutorialConfig> _modifications;

    /// <summary>
    /// Set at the focus step and cleared once UnlockBridgeRoutine starts; a non-null value gates
    /// the unlock step.
    /// </summary>
    Entity _unlockedBridgeNodeEntity;
    Queue<WorldMapAnimationState> _interruptedAnimationFlow;
    /// <summary>
    /// Set when UnlockBridgeRoutine starts and cleared when ShowMapDialogRoutine starts; a non-null
    /// value selects the map-dialog branch over the plain mission branch.
    /// </summary>
    UnlockBridgeTutorialConfig _modification;
    /// <summary>
    /// Created in UnlockBridgeRoutine and destroyed in ShowMapDialogRoutine.
    /// </summary>
    Entity _tabModifier;

    /// <summary>
    /// ShowWorldNodesUnlockAnimation and ShowMissionSlider are not listed, so both are kept when
    /// the queue is resumed.
    /// </summary>
    readonly WorldMapAnimationState[] _exclude = {
        WorldMapAnimationState.FocusFinishedWorldNodeWithItem,
        WorldMapAnimationState.ShowLevelInfoPopup,
        WorldMapAnimationState.TriggerFocusedMission
    };

    public TutorialModifyBridgeUnlockFlowSystem(Dictionary<string, UnlockBridgeTutorialConfig> modifications)
    {
        _modifications = modifications;
    }

    public TriggerOnEvent trigger
    {
        get { return WorldMatcher.WorldMapAnimationState.OnEntityAdded(); }
    }

    public void SetPool(Pool worldPool)
    {
        _worldPool = worldPool;
    }

    public void Execute(List<Entity> entities)
    {
        if (!_worldPool.hasWorldMapAnimationState)
        {
            return;
        }

        if (_worldPool.worldMapAnimationState.queue.Peek() == WorldMapAnimationState.FocusUnlockedWorldNodeWithHighestPriority)
        {
            // Only a bridge that still has PreviousTimerNodeState, is now Unlocked and has a
            // config entry qualifies. Its PreviousTimerNodeState is removed below, so the same
            // node is not found again.
            _unlockedBridgeNodeEntity = _worldPool.GetEntities(Matcher.AllOf(
                    WorldMatcher.BridgeNode,
                    WorldMatcher.PreviousTimerNodeState,
                    WorldMatcher.TimerNodeState))
                .FirstOrDefault(e =>
                    e.timerNodeState.nodeState.current == TimerNodeState.States.Unlocked &&
                    _modifications.ContainsKey(e.bridgeNode.instance.nodeId));

            if (_unlockedBridgeNodeEntity != null)
            {
                _unlockedBridgeNodeEntity.RemovePreviousTimerNodeState();
                _worldPool.ReplaceCameraFocus(_unlockedBridgeNodeEntity.worldNodeButtonLink.instance,
                    0f, .5f, new CameraFocusOptions
                    {
                        showTimerNodePopup = false,
                        offset = new Vector2(0f, .1f)
                    });

                // Vector2.one * 2f * 500f gives a 1000 by 1000 pointer size.
                var poiSize = Vector2.one * 2f * 500f;
                _worldPool.ReplaceWorldPointer(_unlockedBridgeNodeEntity.worldNodeButtonLink.instance,
                    Vector2.zero, poiSize, .5f, false, true);
            }
        }
        else if (_unlockedBridgeNodeEntity != null &&
                 _worldPool.worldMapAnimationState.queue.Peek() == WorldMapAnimationState.ShowWorldNodesUnlockAnimation)
        {
            // The config is read before the entity field is cleared. When the resumed queue starts
            // at this step again, the null field keeps the routine from starting twice.
            InterruptAnimationFlow();
            _modification = _modifications[_unlockedBridgeNodeEntity.bridgeNode.instance.nodeId];
            Promises.Promise.WithCoroutine<bool>((() =>
                UnlockBridgeRoutine(_unlockedBridgeNodeEntity, _modification)));
            _unlockedBridgeNodeEntity = null;
        }
        else if (_modification != null &&
                 _worldPool.worldMapAnimationState.queue.Peek() == WorldMapAnimationState.ShowMissionSlider)
        {
            // Unlike the unlock step, this path ends in FinishFlow, which dequeues this
            // ShowMissionSlider entry before restoring the queue.
            InterruptAnimationFlow();
            Promises.Promise.WithCoroutine<bool>((() =>
                ShowMapDialogRoutine(_modification)));
            _modification = null;
        }
        else if(_worldPool.worldMapAnimationState.queue.Peek() == WorldMapAnimationState.ShowMissionSlider)
        {
            // Without a pending config, a fulfilled mission on a configured node gets a camera
            // focus and a pointer whose entity is given a timer of 5; the queue is left as it is.
            var fulfilledMissionEntity = _worldPool.GetEntities(WorldMatcher.Mission).FirstOrDefault(e =>
                _modifications.ContainsKey(e.mission.observedWorldNodeId) &&
                e.mission.changed == MissionChangedState.Fulfilled);

            if (fulfilledMissionEntity != null)
            {
                var nodeEntity = _worldPool.GetEntities(WorldMatcher.WorldNodeButtonLink).First(e => 
                    e.GetWorldNode().nodeId == fulfilledMissionEntity.mission.observedWorldNodeId);
                _worldPool.ReplaceCameraFocus(nodeEntity.worldNodeButtonLink.instance,
                    0f, .5f, new CameraFocusOptions{offset = new Vector2(0f, .15f)});

                var poiSize = Vector2.one * 2f * 500f;

                _worldPool.ReplaceWorldPointer(nodeEntity.worldNodeButtonLink.instance,
                    Vector2.zero, poiSize, .5f, true, false);
                    
                _worldPool.worldPointerEntity.ReplaceTimer(5f);
            }
        }
    }

    IEnumerator UnlockBridgeRoutine(Entity unlockedBridgeNodeEntity, UnlockBridgeTutorialConfig config)
    {
        var missionSlider = _worldPool.missionSlider.controller;
        var mission = GetMission(unlockedBridgeNodeEntity.bridgeNode.instance.nodeId);
        var missionPanelController = missionSlider.GetWorldMissionPanelController(mission);
        missionSlider.SetMissionActive(missionPanelController);
        var listElementRectTrans = missionPanelController.GetRectTransform();
        var listElementHeight = listElementRectTrans.rect.height;
        
        // Uses the panel's negated local y and its height; for example, a panel at y -300 that is
        // 120 high gives (300, 120).
        var tinySlider = new TinySliderConfiguration(
            -listElementRectTrans.localPosition.y,
            listElementHeight);

        _worldPool.CreateEntity().AddSliderAction(0, true, tinySlider);
        
        while (!_worldPool.hasSliderState || _worldPool.sliderState.current != SliderState.Open)
        {
            yield return null;
        }
        
        Tracker.instance.FunnelTracker().TrackMissionBridge("mission_{bridge}_start", unlockedBridgeNodeEntity.bridgeNode.instance.nodeId);
        Tracker.instance.TrackEvent("start_bridge_unlock", unlockedBridgeNodeEntity.bridgeNode.instance.nodeId);

        var companionDialog = UIScreenLoader.Load<CompanionDialogController>(
            "Generated/UIScreens/CompanionDialog");

        var companionVisible = true;
        companionDialog.StartDialog(
            config.slider_dialog,
            listElementHeight);

        companionDialog.onClose += () =>
        {
            companionVisible = false;
        };

        // Any tab selection, whatever its index, advances the dialog by one step until this
        // modifier is destroyed after the dialog closes.
        var tabModifier = _worldPool.CreateEntity().AddSliderCategoryModifier(-1, true, true, tabIndex =>
        {
            companionDialog.Next();
        });

        while (companionVisible)
        {
            yield return null;
        }

        _worldPool.RemoveWorldPointer();
        _worldPool.DestroyEntity(tabModifier);

        // After the dialog, a modifier without the callback replaces it and stays until
        // ShowMapDialogRoutine destroys it.
        _tabModifier = _worldPool.CreateEntity().AddSliderCategoryModifier(-1, true, false);

        _worldPool.CreateEntity().AddSliderAction(0, false);
        // Unlike the open wait, this loop also ends when SliderState is missing.
        while (_worldPool.hasSliderState && _worldPool.sliderState.current == SliderState.Open)
        {
            yield return null;
        }

        var worldNodeButtonEntity = _worldPool.GetEntities(WorldMatcher.WorldNodeButtonLink)
            .FirstOrDefault(e => e.GetWorldNode().nodeId == config.map_dialog_focus_node_id);

        if (worldNodeButtonEntity != null)
        {
            _worldPool.ReplaceCameraFocus(worldNodeButtonEntity.worldNodeButtonLink.instance,
                0f, .5f);

            var poiSize = Vector2.one * 2f * 500f;
            _worldPool.ReplaceWorldPointer(worldNodeButtonEntity.worldNodeButtonLink.instance,
                Vector2.zero, poiSize, .5f, false, true);

            yield return new WaitForSeconds(.5f);
        }

        // The restored queue still starts at ShowWorldNodesUnlockAnimation; the pointer on the
        // map-dialog node stays up for ShowMapDialogRoutine to remove.
        ResumeFlow();
    }

    IEnumerator ShowMapDialogRoutine(UnlockBridgeTutorialConfig config)
    {
        var companionDialog = UIScreenLoader.Load<CompanionDialogController>(
            "Generated/UIScreens/CompanionDialog");

        var companionVisible = true;
        companionDialog.StartDialog(
            config.map_dialog, 0f, 0f);

        companionDialog.onClose += () =>
        {
            companionVisible = false;
        };

        while (companionVisible)
        {
            yield return null;
        }

        // Removes the pointer and the modifier left by UnlockBridgeRoutine, so this routine must
        // follow it.
        _worldPool.RemoveWorldPointer();
        _worldPool.DestroyEntity(_tabModifier);

        FinishFlow();
    }

    MissionComponent GetMission(string nodeId)
    {
        var missionEntity = _worldPool.GetEntities(WorldMatcher.Mission).FirstOrDefault(e =>
            e.mission.type == MissionType.FinishBridgeNode &&
            e.mission.observedWorldNodeId == nodeId);

        // Null when no FinishBridgeNode mission observes the node.
        return missionEntity == null ? null : missionEntity.mission;
    }

    void InterruptAnimationFlow()
    {
        _interruptedAnimationFlow = _worldPool.worldMapAnimationState.queue;
        _worldPool.RemoveWorldMapAnimationState();
    }

    void ResumeFlow()
    {
        var editAnimationFlow = new Queue<WorldMapAnimationState>(
            _interruptedAnimationFlow.Where(s => !_exclude.Contains(s)));

        if (editAnimationFlow.Count > 0)
        {
            _worldPool.ReplaceWorldMapAnimationState(editAnimationFlow);
        }
    }

    void FinishFlow()
    {
        // Dequeues the ShowMissionSlider entry that triggered the dialog; the remainder is put
        // back only if it is non-empty, with no exclusions applied.
        _interruptedAnimationFlow.Dequeue();

        if (_interruptedAnimationFlow.Count > 0)
        {
            _worldPool.ReplaceWorldMapAnimationState(_interruptedAnimationFlow);
        }
    }
}
