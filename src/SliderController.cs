/*
 * Runs a bottom slider made of tabs and one content panel per tab; tabs, contentPanels and
 * panelHeights are parallel arrays indexed by tab id. Requests come from taps and swipes on the
 * tabs, or from SliderAction entities in the world pool. Every transition runs through
 * SwitchTabRoutine in phases: the tab open animation, tab expand or collapse with panel fades, a
 * DOTween resize of sliderPanel, and on close a shrink to minHeight. IsAnimating blocks
 * overlapping transitions, and an entity request that arrives during one is kept as a single
 * pending action and replayed afterwards. The world pool holds SliderTransitionState while a
 * transition runs and SliderState once it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Entitas;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.Services.ErrorAnalytics;

public class SliderController : UIScreen {

    /// <summary>
    /// Tab id meaning that no tab is active; a modifier whose categoryIndex equals it applies to
    /// every tab.
    /// </summary>
    const int INACTIVE_ID = -1;

    public float minHeight = 20f;
    public SliderTab[] tabs;
    public ASliderContentPanel[] contentPanels;
    /// <summary>
    /// Target height of sliderPanel when a tab opens normally; a tiny slider uses its own height
    /// instead.
    /// </summary>
    public float[] panelHeights;

    [Tooltip(
        "You can adjust the bouncing curve of slider open/close animation here")]
    public AnimationCurve[] animationCurves;

    [Tooltip(
        "These are the thresholds between the curves, so it should be [curve amount-1] thresholds")]
    public int[] curveThresholds;

    public RectTransform sliderPanel;
    public float sliderAnimationTime = 0.5f;
    public float fadeContentPanelDuration = 0.5f;

    public float swipeThreshold = 0.05f;

    private Pool _worldPool;
    private Pool _metaPool;

    /// <summary>
    /// Stays -1 until a tab first opens, and keeps the last tab's id after closing.
    /// </summary>
    private int _activeTab = INACTIVE_ID;
    private bool _isOpen;
    /// <summary>
    /// True while opening and after an open completes; only a closing transition resets it, so it
    /// also blocks repeated open requests.
    /// </summary>
    private bool _isOpening;
    private int[] _notifications;
    public override bool IsOpenOrOpening {
        get { return _isOpen || _isOpening; }
    }

    public bool IsAnimating { get; private set; }

    /// <summary>
    /// Holds only the latest request that arrived during an animation; a newer one overwrites it.
    /// </summary>
    SliderActionComponent _pendingSliderAction;

    /// <summary>
    /// The notification array must exist before tab setup writes into it, and _worldPool must be
    /// set before observers are added and before pending entities and modifiers are read.
    /// </summary>
    public override void Init() {
        onAndroidBackButton += HandleBackButton;
        _notifications = new int[contentPanels.Length];
        SetupAllPanelAndTabs();
        _worldPool = Pools.world;
        _worldPool.SetSlider(this);

        _metaPool = Pools.meta;

        AddObservers();
        HandleExistingSliderActions();

        ModifyTabs();
        UpdateSize();
    }

    void OnDestroy() {
        StopAllCoroutines();
        RemoveObservers();
    }

    // :tabs
    void SetupAllPanelAndTabs() {
        // Loops over tabs but indexes contentPanels and panelHeights, so those arrays must be at
        // least as long as tabs.
        for (int i = 0; i < tabs.Length; i++) {
            SetupPanel(i);
            SetupTab(i, contentPanels[i]);
        }
    }

    // :observers
    void AddObservers() {
        _worldPool.GetGroup(WorldMatcher.SliderAction).
            AddObserver(this, GroupEventType.OnEntityAdded).OnChange += HandleSliderActionEntity;
        // Any added or removed modifier recomputes the state of every tab.
        _worldPool.GetGroup(WorldMatcher.SliderCategoryModifier).
            AddObserver(this, GroupEventType.OnEntityAddedOrRemoved).OnChange += (e) => ModifyTabs();
    }

    void RemoveObservers() {
        _worldPool.GetGroup(WorldMatcher.SliderAction).RemoveObserver(this);
        _worldPool.GetGroup(WorldMatcher.SliderCategoryModifier).RemoveObserver(this);
    }

    void SetupPanel(int id) {
        var panel = contentPanels[id];
        panel.gameObject.SetActive(true);
        panel.Setup(panelHeights[id]);
        // Every panel starts hidden; the open routine shows only the target panel.
        panel.HideImmediate();
    }

    // :tabs
    void SetupTab(int id, ASliderContentPanel panel) {
        tabs[id].Id = id;
        AddInputHandlers(tabs[id], id);
        SetupTabNotifications(tabs[id], id, panel);
    }

    void AddInputHandlers(SliderTab tab, int id) {
        tab.AddTapHandlers(HandleTabClick);
        tab.onSwipe += (Vector2 direction) => { HandleTabSwipe(id, direction); };
    }

    /// <summary>
    /// Tabs without a badge get no subscription, so their entry in _notifications stays 0.
    /// </summary>
    void SetupTabNotifications(SliderTab tab, int id, ASliderContentPanel panel) {
        if (tab.notificationBadgeController == null) {
            return;
        }

        panel.onShowNotifications += (int number) => { HandleShowNotification(id, number); };
        int cur = panel.GetNotifications();
        _notifications[id] = cur;
        tab.notificationBadgeController.SetNumber(cur, false);
    }

    /// <summary>
    /// The count is always stored, but a badge is updated at once only while visible; hidden counts
    /// are applied by UpdateNotifications after the slider closes.
    /// </summary>
    void HandleShowNotification(int index, int number) {
        var badge = tabs[index].notificationBadgeController;
        if (badge != null && badge.visible) {
            badge.SetNumber(number, true);
        }
        _notifications[index] = number;
    }

    // :user input
    void ModifyTabs() {
        // Each tab receives its own modifiers plus the global ones with categoryIndex -1.
        var modifiers = _worldPool.GetEntities(WorldMatcher.SliderCategoryModifier)
                                  .Select(e => e.sliderCategoryModifier).ToArray();
        for (int i = 0; i < tabs.Length; i++) {
            var mods = modifiers.Where(m => m.categoryIndex == i || m.categoryIndex == INACTIVE_ID);
            UpdateTabWithModifications(tabs[i], mods);
        }
    }

    /// <summary>
    /// A tab is visible and interactable only when it has no modifiers or all of them agree; one
    /// global modifier with visible false hides every tab. The first modifier with an
    /// overrideTabHandler supplies the tap handler, otherwise HandleTabClick is used.
    /// </summary>
    void UpdateTabWithModifications(SliderTab tab,
        IEnumerable<SliderCategoryModifierComponent> modification) {
        tab.SetTabState(
            modification.IsNullOrEmptyEnumerable() || modification.All(m => m.visible),
            modification.IsNullOrEmptyEnumerable() || modification.All(m => m.interactable)
        );
        tab.AddTapHandlers(
            modification.IsNullOrEmptyEnumerable() || modification.All(m => m.overrideTabHandler == null)
            ?
            (Action<int>)HandleTabClick :
            modification.First(m => m.overrideTabHandler != null).overrideTabHandler
        );
    }

    void UpdateSize() {
        sliderPanel.sizeDelta = new Vector2(sliderPanel.sizeDelta.x, minHeight);
    }

    // :user actions
    //edge-case: no observers released yet when we previously created entity
    void HandleExistingSliderActions() {
        var actions = _worldPool.GetEntities(WorldMatcher.SliderAction);
        if (actions.Length > 0) {
            HandleSliderActionEntity(actions[0]);
        }
    }

    /// <summary>
    /// Each action entity is consumed: it is destroyed whether its action runs now or is queued.
    /// </summary>
    void HandleSliderActionEntity(Entity entity) {
        var action = entity.sliderAction;
        if (!IsAnimating) {
            PerformSliderAction(action);
        } else {
            // Copies the fields, so the queued request no longer depends on the entity destroyed
            // below.
            _pendingSliderAction = new SliderActionComponent {
                open = action.open,
                tabIndex = action.tabIndex,
                tinySlider = action.tinySlider,
            };
        }
        _worldPool.DestroyEntity(entity);
    }

    /// <summary>
    /// Checks _isOpening, not _isOpen: an open request is ignored while the slider is open or
    /// opening, even for another tab, and a close request is ignored unless it is.
    /// </summary>
    void PerformSliderAction(SliderActionComponent action) {
        if (action.open && !_isOpening) {
            Open(action);
        } else if (!action.open && _isOpening) {
            Close();
        }
    }

    /// <summary>
    /// Stops every coroutine on this controller, including tab animations, and clears IsAnimating
    /// so the guard in SwitchTabRoutine lets the new transition through.
    /// </summary>
    void Close() {
        StopAllCoroutines();
        IsAnimating = false;
        StartSwitchTabRoutineIfPossible(_activeTab, false, null);
    }

    void Open(SliderActionComponent action) {
        StopAllCoroutines();
        IsAnimating = false;
        StartSwitchTabRoutineIfPossible(action.tabIndex, true, action.tinySlider);
    }

    /// <summary>
    /// An inactive GameObject cannot start coroutines, so in that case the request is dropped.
    /// </summary>
    void StartSwitchTabRoutineIfPossible(int tabId, bool open, TinySliderConfiguration tinySlider) {
        if (gameObject.activeInHierarchy) {
            StartCoroutine(SwitchTabRoutine(tabId, open, tinySlider));
        }
    }

    void CheckForPendingSliderAction() {
        if (_pendingSliderAction != null) {
            PerformSliderAction(_pendingSliderAction);
            _pendingSliderAction = null;
        }
    }

    /// <summary>
    /// Clicking the active tab while open closes the slider; any other click opens that tab. With
    /// tab 1 open, clicking tab 1 closes, and clicking tab 2 switches to it.
    /// </summary>
    void HandleTabClick(int tabId) {
        if (!IsAnimating) {
            var open = !_isOpen || tabId != _activeTab;
            StartCoroutine(SwitchTabRoutine(tabId, open, null));
        }
    }

    // :swiping
    void HandleTabSwipe(int tabId, Vector2 direction) {
        // An upward swipe opens or switches tabs, a downward swipe closes an open slider; the sign
        // of y means only one of the two can apply.
        if (ShouldIgnoreInput(direction)) {
            return;
        }

        if (IsOpenRequested(tabId, direction)) {
            StartCoroutine(SwitchTabRoutine(tabId, true, null));
        }

        if (IsCloseRequested(direction)) {
            StartCoroutine(SwitchTabRoutine(_activeTab, false, null));
        }
    }

    bool ShouldIgnoreInput(Vector2 direction) {
        // Compares the length of the swipe; with a threshold of 0.05, a swipe of (0.03, 0.03) has
        // a length of about 0.042 and is ignored.
        return direction.magnitude <= swipeThreshold;
    }

    bool IsCloseRequested(Vector2 dir) {
        return dir.y < 0 && _isOpen;
    }

    bool IsOpenRequested(int tabId, Vector2 dir) {
        return dir.y > 0 && (!_isOpen || tabId != _activeTab);
    }


    // :transition routine
    IEnumerator SwitchTabRoutine(int tabId, bool open, TinySliderConfiguration tinySlider) {
        //mitigate Invalid frame error
        if (IsAnimating || tabId == INACTIVE_ID) {
            // A close with no tab ever opened passes _activeTab of -1 and ends here.
            yield break;
        }

        ErrorAnalytics.AddBreadcrumb("Try " +
                                     (!open ? "closing" : "opening") + " slider with tabId " +
                                     tabId + ", active tab is " + _activeTab +
                                     ". Tiny slider " +
                                     (tinySlider == null ? "disabled" : "enabled") + ".");

        IsAnimating = true;
        // Set before the first yield, so PerformSliderAction and IsOpenOrOpening see the intended
        // direction during the transition.
        _isOpening = open;

        _worldPool.ReplaceSliderTransitionState(open ? SliderTransitionState.Opening : SliderTransitionState.Closing);

        contentPanels[tabId].SetTinySlider(open && tinySlider != null);

        //phase 1: bottom tab rotation and stuff (stuff = show the platform and animate the other tab away)
        if (open) {
            var contentPanel = contentPanels[tabId];
            // A tiny slider shows a fixed-height preview that cannot be scrolled or used, at the
            // configured scroll position.
            contentPanel.scrollable = tinySlider == null;
            contentPanel.interactable = tinySlider == null;

            if (tinySlider != null) {
                contentPanel.absoluteScrollPosition = tinySlider.scrollPosition;
            }

            // Only from fully closed: show the target panel, mark only its tab active, run every
            // tab's open animation and wait until all of them finish.
            if (!_isOpen) {
                contentPanels[tabId].ShowImmediate();

                for (int i = 0; i < tabs.Length; i++) {
                    tabs[i].SetActive(i == tabId);
                    StartCoroutine(tabs[i].OpenTabRoutine());
                }
                while (tabs.Any(t => t.isAnimating)) {
                    yield return null;
                }
            }
        }

        //phase 2: tab naming and internals
        if (tabId != _activeTab && _activeTab != INACTIVE_ID) {
            contentPanels[_activeTab].FadeOut(fadeContentPanelDuration);
        }
        for (int i = 0; i < tabs.Length; i++) {
            StartCoroutine(tabs[i].ExpandCollapseTabRoutine(open && i == tabId));
        }
        while (tabs.Any(t => t.isAnimating)) {
            yield return null;
        }

        //phase 3: size animation/transition to target panel
        if (open) { //opening a tab
            // Already open: fade the new panel in and move the active flag to its tab.
            if (_isOpen) { //already opened and transitioning to another
                contentPanels[tabId].FadeIn(fadeContentPanelDuration);
                if (_activeTab != tabId) {
                    if (_activeTab != INACTIVE_ID) {
                        tabs[_activeTab].SetActive(false);
                    }
                    tabs[tabId].SetActive(true);
                }
            }

            // Resizes only when coming from closed or changing tabs; the height comes from the
            // tiny slider config when one is given.
            if (!_isOpen || tabId != _activeTab) {
                var panelHeight = tinySlider == null
                    ? panelHeights[tabId]
                    : tinySlider.height;

                var newSize = new Vector2(sliderPanel.sizeDelta.x, panelHeight);
                float deltaSize = Mathf.Abs(sliderPanel.sizeDelta.y - newSize.y);

                //animation curve selection
                int id = 0;
                // The curve index is the count of thresholds below deltaSize. With thresholds
                // [100, 400], a delta of 250 gives 1 and a delta of 500 gives 2, so
                // animationCurves needs one more entry than curveThresholds.
                while (id < curveThresholds.Length && curveThresholds[id] < deltaSize) {
                    id++;
                }
                var animationCurve = animationCurves[id];

                _metaPool.AddSoundEffect(SoundEffectName.MissionSliderOpen);
                var tween = sliderPanel.DOSizeDelta(newSize, sliderAnimationTime)
                                .SetEase(animationCurve);
                while (tween.IsPlaying()) {
                    yield return null;
                }
            }

            _isOpen = true;
        }

        //notifications
        _activeTab = tabId;
        if (open) {
            contentPanels[tabId].OnOpen();
        }

        //phase 4: closing
        if (!open && _isOpen) {
            var newSize = new Vector2(sliderPanel.sizeDelta.x, minHeight);

            _metaPool.AddSoundEffect(SoundEffectName.MissionSliderClose);
            var tween = sliderPanel.DOSizeDelta(newSize, sliderAnimationTime).SetEase(Ease.InOutCubic);

            while (tween.IsPlaying()) {
                yield return null;
            }

            for (int i = 0; i < tabs.Length; i++) {
                StartCoroutine(tabs[i].CloseTabRoutine());
            }
            while (tabs.Any(t => t.isAnimating)) {
                yield return null;
            }

            _isOpen = false;
            contentPanels[tabId].OnClose();
            // Counts that arrived while the slider was open are pushed to the badges after it
            // closes.
            UpdateNotifications();

            contentPanels[tabId].absoluteScrollPosition = 0f;
        }

        // Publishes the final state, with the tab id cast directly to SliderCategory.
        _worldPool.ReplaceSliderState(_isOpen ? SliderState.Open : SliderState.Close, (SliderCategory)_activeTab);

        if (_worldPool.hasSliderTransitionState) {
            _worldPool.RemoveSliderTransitionState();
        }

        // Cleared before the pending action replays, so the replayed routine passes its
        // IsAnimating guard.
        IsAnimating = false;
        CheckForPendingSliderAction();
    }

    void UpdateNotifications() {
        for (int i = 0; i < _notifications.Length; i++) {
            var badge = tabs[i].notificationBadgeController;
            if (badge != null) {
                badge.SetNumber(_notifications[i], true);
            }
        }
    }

    void HandleBackButton() {
        if (!IsAnimating && IsBackButtonReciever()) {
            // Uses the same entity path as other requests, with tab 0 and open false; it closes
            // only if the slider is open or opening.
            _worldPool.CreateEntity().AddSliderAction(0, false, null);
        }
    }
}
