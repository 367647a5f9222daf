/*
 * Lists mission panels in a slider and animates missions appearing and being solved. Setup
 * subscribes to world pool groups. Each new mission gets a panel controller, and missions marked
 * Added are hidden and queued in _missionsToAdd. Removed missions are queued in _missionsToRemove,
 * and retained missions lose their panel at once. MissionAnimationRoutine drains both queues one
 * panel at a time, scrolling to each panel and waiting for its animation, while _animatedPanel
 * marks the busy state that blocks interaction. Notification counts are pushed through
 * onShowNotifications after each change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class MissionSliderPanel : ASliderContentPanel
{
    /// <summary>
    /// Normalized scroll units per second: at 4, a full scroll range takes a quarter second, the
    /// same as ScrollToRoutine's time limit.
    /// </summary>
    private const float SCROLL_SPEED = 4f;

    public MissionPanel missionPanelPrefab;

    private List<AMissionPanelController> _missionPanelControllers;
    private Pool _worldPool;
    private Pool _metaPool;

    private List<AMissionPanelController> _missionsToRemove;
    private List<AMissionPanelController> _missionsToAdd;
    /// <summary>
    /// Objects of panels whose finish animation ran in the tiny slider; they are destroyed only in
    /// OnClose.
    /// </summary>
    private List<GameObject> _destroyOnClose;
    private MissionPanel _animatedPanel;
	private float _elementHeight;
    /// <summary>
    /// The value last requested from outside; the effective base value also requires that no panel
    /// is animating.
    /// </summary>
    private bool _interactable;
    private Coroutine _missionAnimationCoroutine;

    public bool isAnimating
    {
        get
        {
            return _animatedPanel != null;
        }
    }

    public int count
    {
        get
        {
            return _missionPanelControllers.Count;
        }
    }

    public float elementHeight
    {
        get
        {
            // Zero means the value is not read yet, so a prefab with minHeight 0 is read again on
            // every access.
            if(_elementHeight == 0)
            {
                _elementHeight = missionPanelPrefab.GetComponent<LayoutElement>().minHeight;
            }

            return _elementHeight;
        }
    }

    public override bool interactable {
        get {
            // May be false while the setter's last value was true, because an animation is
            // running.
            return base.interactable;
        }
        set {
            _interactable = value;
            UpdateInteractableState();
        }
    }

    private void UpdateInteractableState()
    {
        base.interactable = !isAnimating && _interactable;
    }

    public override void Setup(float finalHeight)
    {
        base.Setup(finalHeight);

        _worldPool = Pools.world;
        _metaPool = Pools.meta;

        // Stores this panel as the world pool's mission slider component.
        _worldPool.ReplaceMissionSlider(this);
        // The prefab stays inactive in the hierarchy and serves only as a template for new panels.
        missionPanelPrefab.gameObject.SetActive(false);

        _missionPanelControllers = new List<AMissionPanelController>();
        _missionsToRemove = new List<AMissionPanelController>();
        _missionsToAdd = new List<AMissionPanelController>();
        _destroyOnClose = new List<GameObject>();
        // Adding MissionRetained moves a mission from the first group to the second, which removes
        // its panel right away without the queued animation.
        Group unseenMissionGroup = _worldPool.GetGroup(Matcher.AllOf(WorldMatcher.Mission).NoneOf(WorldMatcher.MissionRetained));
        Group retainMissionGroup = _worldPool.GetGroup(Matcher.AllOf(WorldMatcher.Mission, WorldMatcher.MissionRetained));
        retainMissionGroup.OnEntityAdded += (group, entity, index, component) =>
        {
            DestroyMissionPanelImmediate(entity);
        } ;
        unseenMissionGroup.OnEntityAdded += HandleAddMission;
        unseenMissionGroup.OnEntityRemoved += HandleRemoveMission;
        // Missions already present get panels now; those flagged Added stay hidden and queued so
        // OnOpen can animate them in.
        var workingMission = unseenMissionGroup.GetEntities();
        foreach(var entity in workingMission)
        {
            var controller = AddMissionPanel(entity.mission);
            if(entity.mission.changed == MissionChangedState.Added)
            {
                controller.view.gameObject.SetActive(false);
                _missionsToAdd.Add(controller);
            }
        }
    }

    void HandleRemoveMission(Group group, Entity entity, int index, IComponent component)
    {
        // Only removal of the MissionComponent itself queues an animated removal. An entity that
        // leaves the group because another component was added, such as MissionRetained, is
        // ignored here.
        if(!(component is MissionComponent))
            return;

        UpdateMissionNotifications();

        AMissionPanelController panelToRemove = GetWorldMissionPanelController(component as MissionComponent);
        if(panelToRemove != null)
        {
            _missionsToRemove.Add(panelToRemove);
            // A mission that never appeared is shown at once, so its removal animation has a
            // visible panel.
            if(_missionsToAdd.Contains(panelToRemove))
            {
                SetMissionActive(panelToRemove);
            }
            bool noAction = _worldPool.GetEntities(WorldMatcher.SliderAction).IsNullOrEmptyEnumerable();
            // The queue is animated right away only when the slider is open on the missions
            // category, not transitioning, with no pending slider action; otherwise the queue
            // waits for OnOpen.
            if(_worldPool.hasSliderState && _worldPool.sliderState.current == SliderState.Open && !_worldPool.hasSliderTransitionState && _worldPool.sliderState.category == SliderCategory.Missions)
            {
                if(noAction)
                {
                    if(_missionAnimationCoroutine != null) StopCoroutine(_missionAnimationCoroutine);
                    _missionAnimationCoroutine = StartCoroutine(MissionAnimationRoutine(isTinySlider));
                }
            }
        }
    }

    void HandleAddMission(Group group, Entity entity, int index, IComponent component)
    {
        var controller = AddMissionPanel(entity.mission);
        // Missions not flagged Added are shown immediately, with no animation or queueing.
        if(entity.mission.changed == MissionChangedState.Added)
        {
            controller.view.gameObject.SetActive(false);
            _missionsToAdd.Add(controller);
            bool noAction = _worldPool.GetEntities(WorldMatcher.SliderAction).IsNullOrEmptyEnumerable();
            // Same gate as for removals.
            if(_worldPool.hasSliderState && _worldPool.sliderState.current == SliderState.Open && !_worldPool.hasSliderTransitionState && _worldPool.sliderState.category == SliderCategory.Missions)
            {
                if(noAction)
                {
                    if(_missionAnimationCoroutine != null) StopCoroutine(_missionAnimationCoroutine);
                    _missionAnimationCoroutine = StartCoroutine(MissionAnimationRoutine(isTinySlider));
                }
            }
        }
    }

    AMissionPanelController AddMissionPanel(MissionComponent mission)
    {
        MissionPanel newMissionPanel = missionPanelPrefab.CloneInHierarchy();

        AMissionPanelController controller = null;
        switch(mission.type)
        {
        case MissionType.FinishBridgeNode:
            controller = new FinishBridgeNodeMissionPanelController(mission, newMissionPanel, _metaPool, _worldPool);
            break;
        case MissionType.FinishCompanionNode:
            controller = new FinishCompanionNodeMissionPanelController(mission, newMissionPanel, _metaPool, _worldPool);
            break;
        case MissionType.UnlockCompanionNode:
            controller = new UnlockCompanionNodeMissionPanelController(mission, newMissionPanel, _metaPool, _worldPool);
            break;
        case MissionType.WinLevelNodesWithResource:
            controller = new WinLevelNodesWithResourceMissionPanelController(mission, newMissionPanel, _metaPool, _worldPool);
            break;
        case MissionType.FinishHabitatNode:
            controller = new FinishHabitatNodeMissionPanelController(mission, newMissionPanel, _metaPool, _worldPool);
            break;
        case MissionType.FinishExitNode:
            controller = new FinishExitNodeMissionPanelController(mission, newMissionPanel, _metaPool, _worldPool);
            break;
        // Unsupported mission types get no controller: the clone is destroyed and null is
        // returned.
        default:
            Destroy(newMissionPanel.gameObject);
            break;
        }

        if(controller != null)
        {
            // Clicking one panel resets every other controller in the list.
            controller.onClicked += () => {
                // deactivate all others
                bool OtherActiveMissions(AMissionPanelController element)
                {
                    return element != controller;
                }
                foreach(AMissionPanelController contentElement in _missionPanelControllers.Where(OtherActiveMissions))
                {
                    contentElement.Reset();
                }
            } ;

            _missionPanelControllers.Add(controller);
            controller.onFulfilledChanged += UpdateMissionNotifications;
            // Recounts right away when the new panel is already fulfilled.
            if(controller.fulfilled)
            {
                UpdateMissionNotifications();
            }
        }

        return controller;
    }
    /// <summary>
    /// Drops the panel from both queues so the animation routine does not pick it up later. Passing
    /// false means no callback adds its object to _destroyOnClose.
    /// </summary>
    public void DestroyMissionPanelImmediate(Entity entity)
    {
        var controller = GetWorldMissionPanelController(entity.mission);
        if(controller != null)
        {
            if(_missionsToAdd.Contains(controller))
            {
                _missionsToAdd.Remove(controller);
            }
            if(_missionsToRemove.Contains(controller))
            {
                _missionsToRemove.Remove(controller);
            }
            RemoveMissionPanel(controller, false);
        }
    }

    void RemoveMissionPanel(AMissionPanelController controller, bool isTinySlider)
    {
        if(controller != null)
        {
            _missionPanelControllers.Remove(controller);
            // In the tiny slider the finished panel's object is collected for destruction in
            // OnClose; otherwise a null callback is passed.
            controller.TriggerFinishMissionAnimation(isTinySlider ? (go) => { _destroyOnClose.Add(go); } : (Action<GameObject>)null);

            UpdateMissionNotifications();
        }
    }

    void UpdateMissionNotifications()
    {
        int newValue = GetNotifications();
        onShowNotifications(newValue);
    }

    IEnumerator MissionAnimationRoutine(bool isTinySlider = false)
    {
        // Waits until any panel animation from an earlier run has finished before touching the
        // queues.
        while(_animatedPanel != null && _animatedPanel.isAnimating)
        {
            yield return null;
        }

        bool playedAniamtions = false;

        // Bottom padding of one element height holds while the animations run and is set back to 0
        // at the end.
        contentLayoutGroup.padding.bottom = (int)elementHeight;

        while(_missionsToRemove.Count > 0)
        {
            // Always takes the head of the queue, because the event handlers can append entries
            // while the routine waits.
            AMissionPanelController element = _missionsToRemove[0];

            _animatedPanel = element.view;
            UpdateInteractableState();

            // tiny sliders don't scroll to removed missions
            // all missions are removed at once and removal anims are played in parallel
            if(!isTinySlider)
            {
                yield return StartCoroutine(ScrollToRoutine(_animatedPanel));
            }

            // taken off the queue once scrolled to, so a restarted routine still handles it
            Tracker.instance.TrackEvent("end_mission", element.missionComponent.id);
            _missionsToRemove.Remove(element);

            _metaPool.AddSoundEffect(SoundEffectName.MissionSolved);
            RemoveMissionPanel(element, isTinySlider);
            
            // Waits for the finish animation, so removals play one after another even in the tiny
            // slider.
            while(_animatedPanel != null && _animatedPanel.isAnimating)
            {
                yield return null;
            }

            // Records that at least one removal played, which the tiny slider checks before
            // creating a slider action.
            playedAniamtions = true;
        }

        // show new panels only in large slider
        if(!isTinySlider)
        {
            while(_missionsToAdd.Count > 0)
            {
                AMissionPanelController element = _missionsToAdd[0];

                _animatedPanel = element.view;
                UpdateInteractableState();

                yield return StartCoroutine(ScrollToRoutine(_animatedPanel));

                // Tracking uses the observed world node id, not the mission id used for
                // end_mission.
                string missionId = element.missionComponent.observedWorldNodeId;
                Tracker.instance.FunnelTracker().TrackMissionBridge("mission_{bridge}_start", missionId);
                Tracker.instance.TrackEvent("start_mission", missionId);
                // Clearing the Added flag only once the panel is shown keeps an interrupted run
                // from losing a mission's appear animation.
                element.missionComponent.changed = MissionChangedState.None;
                _missionsToAdd.Remove(element);

                _metaPool.AddSoundEffect(SoundEffectName.MissionAppear);
                // The panel was inactive until now, so it is activated before the add animation
                // plays.
                _animatedPanel.gameObject.SetActive(true);
                _animatedPanel.PlayAddMissionAnimation();

                while(_animatedPanel != null && _animatedPanel.isAnimating)
                {
                    yield return null;
                }
            }
            
            LayoutRebuilder.MarkLayoutForRebuild(scrollList.content);
        }

        contentLayoutGroup.padding.bottom = 0;
        _animatedPanel = null;

        // create action when tiny slider played the animation, otherwise it should stay closed
        if(isTinySlider)
        {
            // Only a tiny slider that removed at least one panel while not interactable creates a
            // SliderAction entity.
            if(playedAniamtions && _interactable == false)
            {
                _worldPool.CreateEntity().AddSliderAction(0, false, null);
            }
        }

        // The counts are refreshed last, since panels left the add queue and now count toward
        // notifications.
        UpdateMissionNotifications();
        UpdateInteractableState();
    }
    
    /// <summary>
    /// Steps the scroll position toward the panel each frame until the panel is fully visible or a
    /// quarter second has passed; at SCROLL_SPEED 4 that can cover the whole normalized range.
    /// </summary>
    IEnumerator ScrollToRoutine(MissionPanel panel)
    {
        // if scrolling is disabled, buttons aren't visible anyway, so no scrolling is necessary
        if(scrollList.enabled == false)
        {
            yield break;
        }
        float localPanelPosition = panel.transform.localPosition.y;

        // refresh position sometimes after deactivation
        if(!panel.gameObject.activeSelf)
        {
            panel.gameObject.SetActive(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(scrollList.content);

            localPanelPosition = panel.transform.localPosition.y;

            panel.gameObject.SetActive(false);
        }

        float time = 0;

        while(!IsElementVisible(localPanelPosition) && time < 0.25f)
        {
            int sign = GetScrollDirection(localPanelPosition);
            time += Time.deltaTime;
            scrollList.verticalNormalizedPosition = Mathf.Clamp01(scrollList.verticalNormalizedPosition + Time.deltaTime * SCROLL_SPEED * sign);
            yield return new WaitForEndOfFrame();
        }
    }

    bool IsElementVisible(float localPanelPosition)
    {
        float viewportHeight = rectTransform.rect.height;
        // Panel y grows more negative downward, so -y is its distance from the content top.
        // Example: y -300, height 100, scroll 200, viewport 400 gives 300 >= 200 and 400 <= 600,
        // so the panel is visible.
        return -localPanelPosition >= absoluteScrollPosition && -localPanelPosition + elementHeight <= absoluteScrollPosition + viewportHeight;
    }

    int GetScrollDirection(float localPanelPosition)
    {
        // +1 raises verticalNormalizedPosition, which moves a ScrollRect toward its top, used when
        // the panel lies above the current scroll offset.
        return -localPanelPosition < absoluteScrollPosition ? 1 : -1;
    }

    public int GetChanges()
    {
        // Number of panels still waiting to animate in or out.
        return _missionsToAdd.Count + _missionsToRemove.Count;
    }

    public override int GetNotifications()
    {
        // Fulfilled panels waiting to appear are excluded, so a new mission does not raise the
        // count before it is shown.
        return _missionPanelControllers.Count(c => ! _missionsToAdd.Contains(c) && c.fulfilled);
    }

    public override void OnOpen()
    {
        // Restarting is allowed because queue entries are removed only after the routine has
        // scrolled to them.
        if(_missionAnimationCoroutine != null) StopCoroutine(_missionAnimationCoroutine);
        _missionAnimationCoroutine = StartCoroutine(MissionAnimationRoutine(isTinySlider));
    }

    public override void OnClose()
    {
        // Destroys the collected objects and empties the list, so each object is destroyed only
        // once.
        for(int i = _destroyOnClose.Count -1; i >= 0; --i)
        {
            GameObject go = _destroyOnClose[i];
            Destroy(go);
        }
        _destroyOnClose.Clear();
    }



    public AMissionPanelController GetWorldMissionPanelController(MissionComponent mission)
    {
        if(mission != null)
        {
            // Matches by mission id, so a different component instance for the same mission still
            // finds its panel.
            return _missionPanelControllers.FirstOrDefault(p => p.missionComponent.id == mission.id);
        }
        return null;
    }

    /// <summary>
    /// Takes a panel out of the add queue and shows it without animation, rebuilding the layout so
    /// later positions are current.
    /// </summary>
    public void SetMissionActive(AMissionPanelController controller)
    {
        if(controller != null)
        {
            if(_missionsToAdd.Contains(controller))
            {
                _missionsToAdd.Remove(controller);
            }
            if(!controller.view.gameObject.activeSelf)
            {
                controller.view.gameObject.SetActive(true);
                LayoutRebuilder.ForceRebuildLayoutImmediate(scrollList.content);
            }
        }
    }
}
