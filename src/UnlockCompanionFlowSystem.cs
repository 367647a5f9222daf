/*
 * Runs the companion unlock sequence when an unlock-flow request is added to the world pool.
 * Execute copies the request into fields and starts a coroutine on the node's button. The
 * coroutine pans the camera, plays the unlock animation, shows the dialog and opens sliders as
 * asked. It then deletes the finished unlock mission and finally removes the request.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public class UnlockCompanionFlowSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem
{
    Pool _worldPool;
    readonly Pool _metaPool;

    private string _nodeId;
    private Entity _companionNodeEntity;
    private CompanionNodeButton _companionNodeButton;
    private CompanionController _companionController;
    private CompanionWorldMapDialogController _worldMapDialogController;
    private string[] _unlockMessage;
    private bool _showCompanionSlider;
    private bool _showMissionSlider;

    public UnlockCompanionFlowSystem(Pool metaPool)
    {
        _metaPool = metaPool;
    }

    public TriggerOnEvent trigger { get { return WorldMatcher.UnlockCompanionFlow.OnEntityAdded(); } }

    public void SetPool(Pool worldPool)
    {
        _worldPool = worldPool;
    }

    /// <summary>
    /// Reads the single request from the pool, not from the triggering entities.
    /// </summary>
    public void Execute(List<Entity> entities)
    {
        UnlockCompanionFlowComponent unlockCompanionFlow = _worldPool.unlockCompanionFlow;

        _nodeId = unlockCompanionFlow.companionNodeId;
        // First throws if no companion node has the requested id.
        _companionNodeEntity = _worldPool.GetEntities(WorldMatcher.CompanionNode).First(e => (e.GetWorldNode().nodeId == unlockCompanionFlow.companionNodeId));
        // The cast requires the companion node's button to be a CompanionNodeButton.
        _companionNodeButton = (CompanionNodeButton)_companionNodeEntity.worldNodeButtonLink.instance;
        _companionController = _companionNodeButton.companionController;
        _unlockMessage = unlockCompanionFlow.unlockMessage;
        _showCompanionSlider = unlockCompanionFlow.showCompanionSlider;
        _showMissionSlider = unlockCompanionFlow.showMissionSlider;

        Tracker.instance.TrackEvent("end_unlock_companion", _nodeId);

        _companionNodeButton.StartCoroutine(UnlockCompanionRoutine());
    }

    private IEnumerator UnlockCompanionRoutine()
    {
        Vector2 offset = new Vector2(0f, -0.11f);
        CompanionType companion = _companionNodeEntity.companionNode.instance.companion;
        float cameraPanTime = 0.5f;

        _worldPool.CreateEntity().AddSliderAction(0, false);
        // Kept so this modifier entity can be destroyed once the dialog and companion slider steps
        // are done.
        var blockTabs = _worldPool.CreateEntity().AddSliderCategoryModifier(-1, true, false);

        // Pan camera to companion node
        _worldPool.ReplaceCameraFocus(_companionNodeButton, 0f, cameraPanTime,
            new CameraFocusOptions() { blockInput = true, closeUp = 1f});

        // Waits the same 0.5 s the pan takes, so the animation starts once the camera arrives.
        yield return new WaitForSeconds(cameraPanTime);

        // Animate Companion
        _companionController.TriggerExclusively(CompanionState.Unlock);

        // Fixed two-second pause after triggering the animation, before zooming in.
        yield return new WaitForSeconds(2f);

        // Zoom camera towards companion node
        _worldPool.ReplaceCameraFocus(_companionNodeButton, 0f, cameraPanTime,
            new CameraFocusOptions() { blockInput = true, closeUp = 1f, offset = offset });

        // Play unlock dialog message
        Pools.meta.AddSoundEffect(SoundEffectName.Speechbubble);
        _worldMapDialogController = UIScreenLoader.Load<CompanionWorldMapDialogController>("Generated/UIScreens/CompanionWorldMapDialog");
        _worldMapDialogController.ShowDialog(_unlockMessage);

        // Waits until the dialog controller reference compares equal to null, which for a Unity
        // object also covers its being destroyed.
        yield return new WaitWhile(() => _worldMapDialogController != null);

        // Show finished mission
        _worldPool.ReplaceCameraFocus(_companionNodeButton, 0f, cameraPanTime,
            new CameraFocusOptions() { offset = offset});

        // Open a companion or mission slider
        if (_showCompanionSlider)
        {
            // Scrolls the companion slider to this companion's family before opening it.
            _worldPool.companionSlider.controller.ScrollTo(companion.GetCompanionFamily());
            _worldPool.CreateEntity().AddSliderAction(1, true);
        }

        _worldPool.DestroyEntity(blockTabs);

        // Deletes the finished UnlockCompanionNode mission for this node, if there is one.
        var missionEntity = GetFinishedMissionEntity(_metaPool);
        CleanUpMission(missionEntity, _metaPool);
        if (_showMissionSlider)
        {
            // Polls each frame until the slider is open on the Missions category; whenever it
            // reports Close, another open request is issued.
            while (!_worldPool.hasSliderState || (_worldPool.sliderState.current != SliderState.Open || _worldPool.sliderState.category != SliderCategory.Missions))
            {
                if (_worldPool.hasSliderState && _worldPool.sliderState.current == SliderState.Close)
                {
                    _worldPool.CreateEntity().AddSliderAction(0, true);
                }

                yield return null;
            }
        }

        // Removing the request ends the flow, and a new request can then trigger it again.
        _worldPool.RemoveUnlockCompanionFlow();
    }

    /// <summary>
    /// Matches a finished mission of type UnlockCompanionNode that observes the node id stored by
    /// Execute; returns null if none.
    /// </summary>
    protected Entity GetFinishedMissionEntity(Pool metaPool)
    {
        return metaPool.GetEntities(Matcher.AllOf(WorldMatcher.Mission, WorldMatcher.MissionFinished)).FirstOrDefault(
            e => e.mission.type == MissionType.UnlockCompanionNode && e.mission.observedWorldNodeId == _nodeId
        );
    }

    protected void CleanUpMission(Entity finishedMissionEntity, Pool metaPool)
    {
        // A null entity is ignored.
        if (finishedMissionEntity != null)
        {
            metaPool.DestroyEntity(finishedMissionEntity);
        }
    }
}
