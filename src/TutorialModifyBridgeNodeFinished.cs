/*
 * Replaces the world-map animation flow with a scripted tutorial sequence when a configured bridge
 * node's timer reaches Finished. Execute saves and removes the pending animation queue, then runs
 * AnimationFlowRoutine as a coroutine. The routine hands the queue back through ResumeFlow without
 * ShowMissionSlider and waits for isAnimationFlowRunning to be released. It then holds that flag
 * itself while it plays slider moves, two companion dialogs and camera focus steps. A
 * companion-node mission and that node's previous timer state are held back for the whole sequence
 * and released at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

[World]
public class TutorialModifyBridgeNodeFinished : ISetPool, IReactiveSystem, IEnsureComponents
{
    Pool _worldPool;

    /// <summary>
    /// Keyed by the bridge nodeId; nodes without an entry are ignored.
    /// </summary>
    readonly Dictionary<string, FinishBridgeTutorialConfig> _modifications;
    /// <summary>
    /// The queue saved by InterruptAnimationFlow and read back by ResumeFlow; a second interruption
    /// overwrites it.
    /// </summary>
    Queue<WorldMapAnimationState> _interruptedAnimationFlow;
    readonly WorldMapAnimationState[] _exclude = {
        WorldMapAnimationState.ShowMissionSlider,
    };

    public TutorialModifyBridgeNodeFinished(Dictionary<string, FinishBridgeTutorialConfig> modifications)
    {
        _modifications = modifications;
    }

    public TriggerOnEvent trigger
    {
        // Fires when PreviousTimerNodeState is removed; ensureComponents passes on only entities
        // that still have both TimerNodeState and BridgeNode.
        get { return WorldMatcher.PreviousTimerNodeState.OnEntityRemoved(); }
    }

    public IMatcher ensureComponents
    {
        get { return Matcher.AllOf(WorldMatcher.TimerNodeState, WorldMatcher.BridgeNode); }
    }

    public void SetPool(Pool worldPool)
    {
        _worldPool = worldPool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            if (entity.timerNodeState.nodeState.current == TimerNodeState.States.Finished &&
                _modifications.ContainsKey(entity.GetWorldNode().nodeId))
            {
                var modification = _modifications[entity.GetWorldNode().nodeId];

                InterruptAnimationFlow();
                Promises.Promise.WithCoroutine<bool>(() => AnimationFlowRoutine(entity, modification));
            }
        }
    }

    IEnumerator AnimationFlowRoutine(Entity finishedBridgeEntity, FinishBridgeTutorialConfig config)
    {
        // Closes the slider and adds a category modifier entity that stays until the last line,
        // where it is destroyed.
        _worldPool.CreateEntity().AddSliderAction(0, false);
        var blockMissionTabs = _worldPool.CreateEntity().AddSliderCategoryModifier(-1, true, false);

        Entity companionEntity = null;
        var missionEntity = _worldPool.GetEntities(WorldMatcher.Mission).FirstOrDefault(e => e.mission.type == MissionType.FinishCompanionNode);
        if (missionEntity != null)
        {
            // The mission stays retained and the companion's previous timer state stays locked
            // until the end of the routine, where the mission is released and that state is
            // removed.
            missionEntity.isMissionRetained = true;
            companionEntity = _worldPool.GetEntities(WorldMatcher.CompanionNode).FirstOrDefault(e =>
                e.companionNode.instance.nodeId == missionEntity.mission.observedWorldNodeId);
            if (companionEntity != null && companionEntity.hasPreviousTimerNodeState)
            {
                companionEntity.previousTimerNodeState.locked = true;
            }
        }

        yield return new WaitForSeconds(0.5f);

        _worldPool.ReplaceCameraFocus(finishedBridgeEntity.worldNodeButtonLink.instance, 0.7f, 0.5f);
        // The saved queue is restored once the camera starts moving to the bridge, and the loop
        // below lets that flow run before the tutorial continues.
        ResumeFlow();

        // isAnimationFlowRunning is still true from InterruptAnimationFlow. This waits until other
        // code clears it, then sets it again so the routine holds the flow until its final line.
        while (_worldPool.isAnimationFlowRunning)
        {
            yield return null;
        }

        _worldPool.isAnimationFlowRunning = true;

        var missionSlider = _worldPool.missionSlider.controller;
        var listElementHeight = missionSlider.elementHeight;
        var tinySlider = new TinySliderConfiguration(0f, listElementHeight);
        _worldPool.CreateEntity().AddSliderAction(0, true, tinySlider);
        // Each slider wait polls once per frame until the slider reports the target state; a
        // missing SliderState keeps it waiting.
        while (!_worldPool.hasSliderState || _worldPool.sliderState.current != SliderState.Open)
        {
            yield return null;
        }

        yield return new WaitWhile(() => _worldPool.missionSlider.controller.isAnimating);
        
        _worldPool.CreateEntity().AddSliderAction(0, false);
        while (!_worldPool.hasSliderState || _worldPool.sliderState.current != SliderState.Close)
        {
            yield return null;
        }

        var companionDialog = UIScreenLoader.Load<CompanionDialogController>(
            "Generated/UIScreens/CompanionDialog");

        var companionVisible = true;
        companionDialog.StartDialog(
            config.discovered_dialog, 0f, 0f);

        // The close handler clears the captured flag, so the loop below ends on its next check
        // after the dialog closes.
        companionDialog.onClose += () =>
        {
            companionVisible = false;
        };

        while (companionVisible)
        {
            yield return null;
        }
        
        var nodeEntityToFocus = _worldPool.GetEntities(WorldMatcher.WorldNodeButtonLink).FirstOrDefault(e =>
            e.GetWorldNode().nodeId == config.map_dialog_focus_node_id);

        if (nodeEntityToFocus != null)
        {
            var zoomTime = .5f;
            _worldPool.ReplaceCameraFocus(nodeEntityToFocus.worldNodeButtonLink.instance,
                0f, zoomTime, new CameraFocusOptions
                {
                    closeUp = 1f,
                    offset = new Vector2(0f, .1f)
                });

            yield return new WaitForSeconds(zoomTime);
        }

        // Vector2.one * 2 * 500 gives a 1000 by 1000 pointer size; the pointer is shown only if
        // the focus node exists.
        var poiSize = Vector2.one * 2 * 500;
        if (nodeEntityToFocus != null)
        {
            _worldPool.ReplaceWorldPointer(nodeEntityToFocus.worldNodeButtonLink.instance, Vector2.zero, poiSize, .5f, false, true);
        }

        companionDialog = UIScreenLoader.Load<CompanionDialogController>(
            "Generated/UIScreens/CompanionDialog");

        companionVisible = true;
        companionDialog.StartDialog(
            config.rescue_dialog, 0f, 0f);

        companionDialog.onClose += () =>
        {
            companionVisible = false;
        };

        while (companionVisible)
        {
            yield return null;
        }

        if (nodeEntityToFocus != null)
        {
            _worldPool.RemoveWorldPointer();
        }

        nodeEntityToFocus = _worldPool.GetEntities(WorldMatcher.WorldNodeButtonLink).FirstOrDefault(e =>
            e.GetWorldNode().nodeId == config.last_focus_node_id);

        if (nodeEntityToFocus != null)
        {
            var zoomTime = .5f;
            // First re-targets the current focus with the zoom time, then after that wait moves
            // the camera to last_focus_node_id.
            _worldPool.ReplaceCameraFocus(_worldPool.cameraFocus.worldNodeButton,
                0f, zoomTime);

            yield return new WaitForSeconds(zoomTime);
            _worldPool.ReplaceCameraFocus(nodeEntityToFocus.worldNodeButtonLink.instance,
                0f, .5f);
        }

        if (missionEntity != null)
        {
            missionEntity.isMissionRetained = false;
        }

        _worldPool.CreateEntity().AddSliderAction(0, true);
        while (!_worldPool.hasSliderState || _worldPool.sliderState.current != SliderState.Open)
        {
            yield return null;
        }

        // Removes the state that was locked at the start of the routine.
        if (companionEntity != null)
        {
            companionEntity.RemovePreviousTimerNodeState();
        }

        _worldPool.DestroyEntity(blockMissionTabs);
        // Releases the flag this routine set before the slider steps.
        _worldPool.isAnimationFlowRunning = false;
    }

    void InterruptAnimationFlow()
    {
        _interruptedAnimationFlow = _worldPool.worldMapAnimationState.queue;
        _worldPool.isAnimationFlowRunning = true;
        _worldPool.RemoveWorldMapAnimationState();
    }

    void ResumeFlow()
    {
        // Only ShowMissionSlider is dropped; if nothing remains, no state component is added back.
        var editAnimationFlow = new Queue<WorldMapAnimationState>(
            _interruptedAnimationFlow.Where(s => !_exclude.Contains(s)));

        if (editAnimationFlow.Count > 0)
        {
            _worldPool.ReplaceWorldMapAnimationState(editAnimationFlow);
        }
    }
}
