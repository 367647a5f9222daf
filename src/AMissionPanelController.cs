/*
 * Binds a mission panel view to mission data, showing resource requirements and timer progress,
 * tracking whether the mission is fulfilled, and steering the world camera and a pointer to points
 * of interest (POIs) when the panel is clicked. Subclasses implement UpdateProgress and
 * UpdatePointsOfInterest and build on the protected helpers: SetResourceRequirements stores the
 * requirement pairs, then SetDefaultPois or SetRankedPois fill the POI list and its per-index size
 * overrides. Clicks cycle through that list using a stored index that Reset rewinds. When the list
 * is empty and the mission is persistent, a world id is chosen instead, and a click offers a world
 * switch or points at the exit node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public abstract class AMissionPanelController
{
    public readonly MissionComponent missionComponent;
    public readonly MissionPanel view;

    /// <summary>
    /// Starting as empty delegates lets both be invoked without null checks; onFulfilledChanged
    /// fires only when UpdateFulfilled sees a change with markChanges set.
    /// </summary>
    public Action onClicked = delegate { };
    public Action onFulfilledChanged = delegate { };

    protected readonly Pool metaPool;
    protected readonly Pool worldPool;

    /// <summary>
    /// Index i here matches requirement row i in the view, which GetResourceRequirementPanel and
    /// UpdateResourceRequirements both rely on.
    /// </summary>
    protected KeyValuePair<ResourceType, int>[] _requirements;

    /// <summary>
    /// Position of the next POI to show; GetNextPoi advances it and wraps it to zero once it passes
    /// the end of the list.
    /// </summary>
    private int _poiId;
    private List<WorldNodeButton> _pois;
    /// <summary>
    /// Keys are positions in _pois, not node ids, so this must be rebuilt whenever the list is
    /// replaced, as both POI setters do.
    /// </summary>
    private Dictionary<int, float> _overridePoiSize;
    private Dictionary<int, Action> _additionalPoiActions;

    private bool _fulfilled;
    private bool _resourcesRequired = true;

    private bool _ignoreCollectedResources;
    /// <summary>
    /// Empty string switches off the cross-world branch of GoToPOI.
    /// </summary>
    private string _poiWorldId;

    protected AMissionPanelController(MissionComponent missionComponent, MissionPanel view, Pool metaPool, Pool worldPool)
    {
        this.missionComponent = missionComponent;
        this.view = view;
        this.metaPool = metaPool;
        this.worldPool = worldPool;

        // Panel clicks are routed through HandlePanelClicked, which filters them before GoToPOI
        // runs.
        view.Setup(missionComponent.sortingOrder, HandlePanelClicked);
    }

    public bool fulfilled {
        get { return _fulfilled; }
    }

    public bool resourcesRequired {
        get { return _resourcesRequired; }
    }

    public List<WorldNodeButton> pois {
        get { return _pois; }
    }

    /// <summary>
    /// Only rewinds cycling to the first POI; the list itself is kept.
    /// </summary>
    public void Reset()
    {
        _poiId = 0;
    }

    /// <summary>
    /// Returns the row of the first requirement with this resource, or null when the resource is
    /// not required.
    /// </summary>
    public ResourceRequirementPanel GetResourceRequirementPanel(ResourceType resource)
    {
        if (!_requirements.IsNullOrEmptyEnumerable()) {
            for (int i = 0; i < _requirements.Length; i++) {
                if (_requirements[i].Key == resource) {
                    return view.GetResourceRequirementPanel(i);
                }
            }
        }

        return null;
    }

    public RectTransform GetRectTransform()
    {
        return view.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Every GroupObserverBehaviour on the view loses its listeners before the animation starts.
    /// With no callback, Destroy is registered for onDestroyable and the animation receives true;
    /// otherwise the caller's handler is registered and false is passed.
    /// </summary>
    public void TriggerFinishMissionAnimation(Action<GameObject> missionFinishedEvent)
    {
        if (view == null) {
            return;
        }

        var obs = view.GetComponents<GroupObserverBehaviour>();
        foreach (var ob in obs) {
            ob.RemoveAllListeners();
        }

        if (missionFinishedEvent == null) {
            view.onDestroyable += UnityEngine.Object.Destroy;
        } else {
            view.onDestroyable += missionFinishedEvent;
        }

        view.PlayFinishMissionAnimation(missionFinishedEvent == null);
    }

    protected abstract void UpdateProgress(bool markChanges = true);

    protected abstract void UpdatePointsOfInterest();

    protected void SetTitleAndIcon(string title, Sprite icon)
    {
        view.title.SetText(title);
        view.icon.sprite = icon;
    }

    protected void SetResourceRequirements(bool showTotalAmountOnly, params KeyValuePair<ResourceType, int>[] requirements)
    {
        _requirements = requirements;
        view.SetResourceRequirements(showTotalAmountOnly, requirements);
    }

    /// <summary>
    /// Writes each current amount into its row and returns true only when every amount reaches its
    /// target; no requirements counts as fulfilled. Example: {A:10, B:5} with amounts 12 and 3
    /// returns false, and both rows are still refreshed because &amp;= does not short-circuit.
    /// </summary>
    protected bool UpdateResourceRequirements()
    {
        if (_requirements.IsNullOrEmptyEnumerable()) {
            return true;
        }

        var fulfilled = true;
        for (int i = 0; i < _requirements.Length; i++) {
            int current = metaPool.GetResource(_requirements[i].Key, true);
            view.UpdateResourceRequirement(i, current);
            fulfilled &= current >= _requirements[i].Value;
        }

        return fulfilled;
    }

    /// <summary>
    /// Same target test as UpdateResourceRequirements but calls GetResource with false and leaves
    /// the view untouched, so the two methods may count amounts differently.
    /// </summary>
    protected bool HasEnoughResources()
    {
        if (_requirements.IsNullOrEmptyEnumerable()) {
            return true;
        }

        var fulfilled = true;
        for (int i = 0; i < _requirements.Length; i++) {
            int current = metaPool.GetResource(_requirements[i].Key, false);
            fulfilled &= current >= _requirements[i].Value;
        }

        return fulfilled;
    }

    /// <summary>
    /// Example: while TimerRunning with completeTime 30 s ahead, timerComplete is false and the
    /// view counts down to completeTime; at or past that time, timerComplete becomes true and the
    /// view gets MinValue. Any other state yields false and MinValue.
    /// </summary>
    protected void UpdateTimer(TimerNodeState.States state, DateTime completeTime, out bool timerComplete)
    {
        var timeLeft = completeTime - TimeService.UtcNow;
        var timerRunning = state == TimerNodeState.States.TimerRunning;
        timerComplete = timerRunning && timeLeft.TotalSeconds <= 0;

        view.SetTimerRunning(timerRunning && !timerComplete
            ? completeTime
            : DateTime.MinValue);
    }

    /// <summary>
    /// GetWorldId reads _ignoreCollectedResources, so callers set that first, as SetDefaultPois
    /// does. A world id is computed only for persistent missions whose new list is empty.
    /// </summary>
    protected void UpdatePoiList(List<WorldNodeButton> pois)
    {
        _pois = pois;
        _poiWorldId = !HasPois() && missionComponent.persistent ? GetWorldId(_ignoreCollectedResources) : string.Empty;
    }

    protected void UpdateOverridePoiSize(Dictionary<int, float> overridePoiSize)
    {
        _overridePoiSize = overridePoiSize;
    }

    protected void UpdateAdditionalPoiActions(Dictionary<int, Action> additionalPoiActions)
    {
        _additionalPoiActions = additionalPoiActions;
    }

    /// <summary>
    /// Highlight, event and changed state move only on a real transition, so repeated calls with
    /// the same value do nothing there; the do-it button is refreshed on every call.
    /// </summary>
    protected void UpdateFulfilled(bool fulfilled, bool markChanges, bool showDoIt = false)
    {
        if (fulfilled != _fulfilled) {
            _fulfilled = fulfilled;
            view.highlighted = fulfilled;
            if (markChanges) {
                onFulfilledChanged();
                missionComponent.changed = fulfilled ? MissionChangedState.Fulfilled : MissionChangedState.None;
            }
        }

        view.ShowDoItButton(showDoIt);
    }

    protected void ShowResourceRequirements(bool status)
    {
        _resourcesRequired = status;
        view.ShowResourceRequirements(status);
    }

    /// <summary>
    /// Puts the extra buttons first and the found nodes after them, then rebuilds the size
    /// overrides for that order and returns the total count.
    /// </summary>
    protected int SetDefaultPois(IEnumerable<Entity> levelNodeEntities,
        bool excludeUnreachableLevelNodes,
        bool ignoreCollectedResources = false,
        params WorldNodeButton[] additionalWorldNodeButtons)
    {
        _ignoreCollectedResources = ignoreCollectedResources;
        // When ignoring collected resources, every requirement counts; otherwise only those still
        // below target. Zero amounts are then dropped. Example: {Wood:10, Stone:0} with 4 Wood
        // owned gives [Wood].
        var unsatisfiedRequirements = ignoreCollectedResources
            ? _requirements
            : _requirements.Where(rq => metaPool.GetResource(rq.Key, false) < rq.Value);
        var requiredResources = unsatisfiedRequirements.Where(kv => kv.Value > 0)
            .Select(kv => kv.Key)
            .ToArray();

        var pois = new List<WorldNodeButton>();
        pois.AddRange(additionalWorldNodeButtons);

        var list = FindPOIsForResources(worldPool, requiredResources, levelNodeEntities, excludeUnreachableLevelNodes);
        pois.AddRange(list.Select(e => e.worldNodeButtonLink.instance));

        var overridePoiSize = GetOverridePoiSizesForPois(pois);

        UpdatePoiList(pois);
        UpdateOverridePoiSize(overridePoiSize);

        return pois.Count;
    }

    /// <summary>
    /// Returns matching level nodes first, then bridges.
    /// </summary>
    private List<Entity> FindPOIsForResources(Pool worldPool,
        ResourceType[] resources,
        IEnumerable<Entity> levelNodeEntities,
        bool excludeUnreachableLevelNodes)
    {
        var resultList = new List<Entity>();
        // A node qualifies when it rewards a positive amount of any wanted resource, is not
        // hidden, and is either unlocked or, unless unreachable nodes are excluded, locked inside
        // a discovered zone; && binds tighter than ||, which groups that second alternative.
        var levelNodesContainingResources = levelNodeEntities
            .Where(e => resources.Any(res => e.levelNode.instance.rewards.ContainsKey(res) && e.levelNode.instance.rewards[res] > 0)
                        && !e.isLevelNodeHidden
                        && (e.levelNodeState.nodeState.current == LevelNodeState.States.Unlocked ||
                            !excludeUnreachableLevelNodes && e.levelNodeState.nodeState.current == LevelNodeState.States.Locked && worldPool.discoveredZones.zoneIds
                                .Contains(e.levelNode.instance.zoneId)));
        resultList.AddRange(levelNodesContainingResources);

        // Snapshot used to map each next-node id to its zone through the world node button whose
        // node id matches.
        var worldButtons = worldPool.GetGroup(WorldMatcher.WorldNodeButtonLink).GetEntities();
        // A bridge counts when its own zone is discovered, its timer is Locked or Unlocked, and a
        // next node's zone holds a visible level node rewarding a wanted resource.
        var bridgesContainingResources = worldPool.GetGroup(WorldMatcher.BridgeNode).GetEntities()
            .Where(e => worldPool.discoveredZones.zoneIds.Contains(e.bridgeNode.instance.zoneId)
                        && (e.timerNodeState.nodeState.current == TimerNodeState.States.Locked || e.timerNodeState.nodeState.current == TimerNodeState.States.Unlocked)
                        && e.bridgeNode.instance.nextNodeIds.Any(n => levelNodeEntities
                            .Where(l => !l.isLevelNodeHidden &&
                                        l.levelNode.instance.zoneId == worldButtons.FirstOrDefault(b => b.GetWorldNode()
                                            .nodeId == n).GetWorldNode().zoneId)
                            .Any(l => resources.Any(res => l.levelNode.instance.rewards.ContainsKey(res) && l.levelNode.instance.rewards[res] > 0))));
        resultList.AddRange(bridgesContainingResources);

        return resultList;
    }

    /// <summary>
    /// Targets a single short resource. Item resources win over basic ones, and within a group the
    /// last short requirement in array order wins because the loop keeps overwriting. Example:
    /// items X and Y both short gives Y, and basics are checked only if no item is short.
    /// _ignoreCollectedResources is not reset here.
    /// </summary>
    protected void SetRankedPois(IEnumerable<Entity> levelNodeEntities, bool excludeUnreachableLevelNodes, params WorldNodeButton[] additionalWorldNodeButtons)
    {
        var resource = ResourceType.Undefined;

        foreach (var rq in _requirements.Where(rq => rq.Key.IsItemResource())) {
            int current = metaPool.GetResource(rq.Key, true);
            if (current < rq.Value) {
                resource = rq.Key;
            }
        }

        if (resource == ResourceType.Undefined) {
            foreach (var rq in _requirements.Where(rq => rq.Key.IsBasicResource())) {
                int current = metaPool.GetResource(rq.Key, true);
                if (current < rq.Value) {
                    resource = rq.Key;
                }
            }
        }

        var pois = new List<WorldNodeButton>();

        if (resource != ResourceType.Undefined) {
            var bestPois = GetResourcePois(levelNodeEntities, resource, excludeUnreachableLevelNodes);
            pois.AddRange(bestPois);
        }

        // Unlike SetDefaultPois, the extra buttons follow the resource targets, so their
        // size-override indexes shift with the number of targets.
        pois.AddRange(additionalWorldNodeButtons);

        var overridePoiSize = GetOverridePoiSizesForPois(pois);

        UpdatePoiList(pois);
        UpdateOverridePoiSize(overridePoiSize);
    }

    /// <summary>
    /// Applies the same level-node and bridge filters as FindPOIsForResources for one resource, and
    /// returns buttons rather than entities.
    /// </summary>
    protected List<WorldNodeButton> GetResourcePois(IEnumerable<Entity> levelNodeEntities, ResourceType resource, bool excludeUnreachableLevelNodes)
    {
        var pois = new List<WorldNodeButton>();
        var poisContainingResource = levelNodeEntities
            .Where(e => e.levelNode.instance.rewards.ContainsKey(resource) && e.levelNode.instance.rewards[resource] > 0
                        && !e.isLevelNodeHidden
                        && (e.levelNodeState.nodeState.current == LevelNodeState.States.Unlocked ||
                            !excludeUnreachableLevelNodes && e.levelNodeState.nodeState.current == LevelNodeState.States.Locked && worldPool.discoveredZones.zoneIds
                                .Contains(e.levelNode.instance.zoneId)))
            .Select(e => e.worldNodeButtonLink.instance);
        pois.AddRange(poisContainingResource);

        var worldButtons = worldPool.GetGroup(WorldMatcher.WorldNodeButtonLink).GetEntities();
        var bridgesContainingResource = worldPool.GetGroup(WorldMatcher.BridgeNode).GetEntities()
            .Where(e => worldPool.discoveredZones.zoneIds.Contains(e.bridgeNode.instance.zoneId)
                        && (e.timerNodeState.nodeState.current == TimerNodeState.States.Locked || e.timerNodeState.nodeState.current == TimerNodeState.States.Unlocked)
                        && e.bridgeNode.instance.nextNodeIds.Any(n => levelNodeEntities
                            .Where(l => !l.isLevelNodeHidden &&
                                        l.levelNode.instance.zoneId == worldButtons.FirstOrDefault(b => b.GetWorldNode()
                                            .nodeId == n).GetWorldNode().zoneId)
                            .Any(l => l.levelNode.instance.rewards.ContainsKey(resource) && l.levelNode.instance.rewards[resource] > 0)))
            .Select(e => e.worldNodeButtonLink.instance);
        pois.AddRange(bridgesContainingResource);

        return pois;
    }

    /// <summary>
    /// Companion, bridge and habitat buttons get factor 2; other indexes are left out, and GoToPOI
    /// treats them as 1.
    /// </summary>
    protected static Dictionary<int, float> GetOverridePoiSizesForPois(List<WorldNodeButton> pois)
    {
        var overridePoiSize = new Dictionary<int, float>();
        for (int i = 0; i < pois.Count; i++) {
            var poi = pois[i];
            if (poi is CompanionNodeButton || poi is BridgeNodeButton || poi is HabitatNodeButton) {
                overridePoiSize.Add(i, 2f);
            }
        }

        return overridePoiSize;
    }

    private bool HasPois()
    {
        return !_pois.IsNullOrEmptyEnumerable();
    }

    /// <summary>
    /// Clicks are ignored while the animation flow, the slider or the mission slider is animating.
    /// </summary>
    private void HandlePanelClicked()
    {
        if (!worldPool.isAnimationFlowRunning) {
            if (!worldPool.hasSlider || !worldPool.slider.controller.IsAnimating) {
                if (!worldPool.hasMissionSlider || !worldPool.missionSlider.controller.isAnimating) {
                    GoToPOI();
                }
            }
        }
    }

    /// <summary>
    /// The early return keeps the cross-world branch for missions with no POIs.
    /// </summary>
    public void GoToPOI()
    {
        if (HasPois()) {
            WorldNodeButton poi;
            int poiId;
            GetNextPoi(out poi, out poiId);

            CameraFocusOptions options = new CameraFocusOptions {offset = new Vector2(0, 0.15f)};
            worldPool.ReplaceCameraFocus(poi, 0, 0.5f, options);

            var sizeFactor = _overridePoiSize != null && _overridePoiSize.ContainsKey(poiId) ? _overridePoiSize[poiId] : 1F;
            // Example: a bridge POI has factor 2, giving a 1000 by 1000 pointer; others get 500 by
            // 500.
            var pointerSize = sizeFactor * 500 * Vector2.one;
            worldPool.ReplaceWorldPointer(poi, Vector2.zero, pointerSize, 0.5f, true, false);
            // The pointer entity gets a 5-second timer.
            worldPool.worldPointerEntity.ReplaceTimer(5f);

            if (_additionalPoiActions != null && _additionalPoiActions.ContainsKey(poiId) && _additionalPoiActions[poiId] != null) {
                _additionalPoiActions[poiId]();
            }

            onClicked();

            return;
        }

        if (!_poiWorldId.IsNullOrEmpty()) {
            // Skipped while a cross-world popup is already open, so repeated clicks do not stack
            // popups and onClicked does not fire.
            if (metaPool.GetEntities(MetaMatcher.UIScreen).All(e => e.uIScreenConfiguration.path != "Generated/UIScreens/CrossWorldMissionPopup")) {
                if (metaPool.IsWorldUnlocked(_poiWorldId)) {
                    var popup = UIScreenLoader.Load<CrossWorldMissionPopupController>("Generated/UIScreens/CrossWorldMissionPopup", UIScreenOptions.Default, 0);
                    var worldName = Localization.GetContent(_poiWorldId + ".name");
                    var text = Localization.CrossworldmissionpopupBodyWithWorldname(worldName);
                    popup.SetBodyText(text);
                    // Confirming records this mission as the focus before switching to the chosen
                    // world's scene; closing refreshes progress without marking changes.
                    popup.onConfirm += () => {
                        metaPool.ReplaceMissionFocus(missionComponent.id);
                        metaPool.sceneLoader.instance.SwitchWorldScene(_poiWorldId);
                    };
                    popup.onClose += () => UpdateProgress(false);
                } else {
                    // For a locked world, points at the single exit node at double pointer size.
                    var exitNode = worldPool.GetEntities(WorldMatcher.ExitNode).SingleEntity();
                    CameraFocusOptions options = new CameraFocusOptions {offset = new Vector2(0, 0.15f)};
                    worldPool.ReplaceCameraFocus(exitNode.worldNodeButtonLink.instance, 0, 0.5f, options);
                    worldPool.ReplaceWorldPointer(exitNode.worldNodeButtonLink.instance, Vector2.zero, 500 * Vector2.one * 2f, 0.5f, true, false);
                    worldPool.worldPointerEntity.ReplaceTimer(5f);
                }

                onClicked();
            }
        }
    }

    /// <summary>
    /// Starts from the observed world. For an unfulfilled mission, it picks the first world in the
    /// player's progress holding a positive amount of any remaining resource. Currency resources
    /// are skipped only when collected resources are not ignored. A default pair means no match,
    /// and the observed world is kept.
    /// </summary>
    private string GetWorldId(bool ignoreCollectedResources)
    {
        var worldId = missionComponent.observedWorldId;

        if (!fulfilled && !_requirements.IsNullOrEmptyEnumerable()) {
            var unsatisfiedRequirements = ignoreCollectedResources
                ? _requirements
                : _requirements.Where(rq => !rq.Key.IsCurrencyResource() && metaPool.GetResource(rq.Key, false) < rq.Value);
            var leftRequirements = unsatisfiedRequirements.Select(kv => kv.Key);
            var playerState = metaPool.playerStateService.instance.GetPlayerState();
            var targetWorld = playerState.worldProgresses
                .FirstOrDefault(kv => kv.Value.resources.Any(r => leftRequirements.Contains(r.Key) && r.Value > 0));
            if (!targetWorld.Equals(default(KeyValuePair<string, WorldProgress>))) {
                worldId = targetWorld.Key;
            }
        }

        return worldId;
    }

    /// <summary>
    /// Wrapping before indexing also covers a list that shrank between clicks. Example: three POIs
    /// give ids 0, 1, 2, 0. With no POIs, it yields null and -1.
    /// </summary>
    private void GetNextPoi(out WorldNodeButton poi, out int poiId)
    {
        poi = null;
        poiId = -1;

        if (HasPois()) {
            if (_poiId >= _pois.Count) {
                _poiId = 0;
            }

            poi = _pois[_poiId];
            poiId = _poiId;
            _poiId++;
        }
    }
}
