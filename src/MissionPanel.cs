/*
 * Drives one clickable mission row in the UI: a title, an icon, resource-requirement sub-panels
 * cloned from a template, an optional countdown and a secondary "do it" button that forwards to
 * the main click. Setup wires the click handling. SetResourceRequirements builds the sub-panels,
 * and the index-based getters and updaters later address them in that same order. Finishing a
 * mission plays the check and remove clips through coroutines, then hands the GameObject to
 * onDestroyable instead of destroying it here. OnEnable restarts the countdown from the stored
 * completion time, because deactivating the GameObject stops its coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MissionPanel : Button {
    public const float POI_ZOOM_FACTOR = 0;
    public const float NORMAL_POI_SIZE = 500;
    public Image icon;
    public TextMeshProUGUI title;
    public GameObject highlightBackground;
    public TimerText timerText;
    public ResourceRequirementPanel resourcePanelPefab;
    public new Animation animation;
    public AnimationClip addAnimationClip;
    public AnimationClip removeAnimationClip;
    public AnimationClip checkAnimationClip;
    public Button doItButton;
    /// <summary>
    /// Defaults to an empty lambda, so invoking it with no subscriber does nothing; the receiver
    /// decides how the GameObject is disposed of.
    /// </summary>
    public Action<GameObject> onDestroyable = (a) => { };
    private ResourcePanelAndType[] _requirementPanels;
    /// <summary>
    /// DateTime.MinValue means no countdown; OnEnable passes this value back into SetTimerRunning.
    /// </summary>
    private DateTime _completeTime;
    /// <summary>
    /// Set once a finish sequence starts; from then on, disabling the panel hands it to
    /// onDestroyable at once.
    /// </summary>
    private bool _destroyOnDisable;
    private int _sortingOrder;
    public int sortingOrder {
        get { return _sortingOrder; }
    }
    public bool isAnimating {
        get { return animation.isPlaying; }
    }
    public bool highlighted {
        get { return highlightBackground.activeSelf; }
        set { highlightBackground.SetActive(value); }
    }
    /// <summary>
    /// Each call adds further listeners, so calling it twice would run onClickCallback twice per
    /// click.
    /// </summary>
    public void Setup(int sortingOrder, UnityAction onClickCallback) {
        doItButton.gameObject.SetActive(false);
        _sortingOrder = sortingOrder;
        highlighted = false;
        onClick.AddListener(() => {
            doItButton.gameObject.SetActive(false);
            Pools.meta.AddSoundEffect(SoundEffectName.UIGenericButton);

            onClickCallback();
        });
        // Routes the secondary button through the main onClick, so it also hides itself, plays the
        // click sound and runs the callback.
        doItButton.onClick.AddListener(() => {
            onClick.Invoke();
        });
    }
    /// <summary>
    /// A null or empty list only hides the template and keeps the previous panels. Otherwise the
    /// old clones are hidden and the array is rebuilt in the given order, so index i later refers
    /// to requirements[i].
    /// </summary>
    public void SetResourceRequirements(bool showTotalAmountOnly, params KeyValuePair<ResourceType, int>[] requirements) {
        resourcePanelPefab.gameObject.SetActive(false);
        if (!requirements.IsNullOrEmptyEnumerable()) {
            if (_requirementPanels != null) {
                for (int i = 0; i < _requirementPanels.Length; i++) {
                    _requirementPanels[i].panel.gameObject.SetActive(false);
                }
            }
            _requirementPanels = new ResourcePanelAndType[requirements.Length];
            for (int i = 0; i < requirements.Length; i++) {
                KeyValuePair<ResourceType, int> pair = requirements[i];
                ResourceType resourceType = pair.Key;
                ResourceRequirementPanel panel = resourcePanelPefab.CloneInHierarchy();
                // The current amount appears only outside total-only mode and for non-currency
                // resources; a currency requirement always shows just its total.
                panel.showCurrentAmount = !showTotalAmountOnly && !resourceType.IsCurrencyResource();
                panel.SetupResource(resourceType.GetAsset(), pair.Value);

                _requirementPanels[i] = new ResourcePanelAndType(panel, resourceType);
                // In total-only mode the current amount is pinned to 0.
                if (showTotalAmountOnly) {
                    panel.SetCurrentAmount(0);
                }
            }
        }
    }
    /// <summary>
    /// Linear search that returns the first panel with a matching type, or null if none matches;
    /// needs _requirementPanels to have been built.
    /// </summary>
    ResourceRequirementPanel GetResourceRequirementPanelForResourceType(ResourceType type) {
        for (int i = 0; i < _requirementPanels.Length; i++) {
            if (_requirementPanels[i].resourceType == type) {
                return _requirementPanels[i].panel;
            }
        }

        return null;
    }
    public void ShowDoItButton(bool value){
        doItButton.gameObject.SetActive(value);
    }
    /// <summary>
    /// The index must lie within the array built by the last non-empty SetResourceRequirements
    /// call.
    /// </summary>
    public ResourceRequirementPanel GetResourceRequirementPanel(int index) {
        return _requirementPanels[index].panel;
    }
    public void UpdateResourceRequirement(int index, int value) {
        _requirementPanels[index].panel.SetCurrentAmount(value);
    }
    public void ShowResourceRequirements(bool status) {
        // Toggles the template's parent object rather than each panel.
        resourcePanelPefab.transform.parent.gameObject.SetActive(status);

    }
    public void PlayAddMissionAnimation() {
        StartCoroutine(LayoutAnimationRoutine(addAnimationClip));
    }
    /// <summary>
    /// Coroutines cannot start on an inactive object, so an inactive panel is destroyed at once and
    /// onDestroyable is not called.
    /// </summary>
    public void PlayFinishMissionAnimation(bool playRemoveAnimation) {
        _destroyOnDisable = true;
        if (gameObject.activeInHierarchy) {
            StartCoroutine(FinishMissionAnimationRoutine(playRemoveAnimation));
        } else {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Waits for any running clip, plays the check clip and waits again, optionally runs the remove
    /// layout animation to its end, and only then hands the object over.
    /// </summary>
    IEnumerator FinishMissionAnimationRoutine(bool playRemoveAnimation) {
        //wait till we are done with our current animation
        while (isAnimating) yield return null;

        //play check
        animation.Play(checkAnimationClip.name);

        //wait for finish
        while (isAnimating) yield return null;

        // yield return on a nested StartCoroutine suspends this routine until the remove animation
        // finishes.
        if (playRemoveAnimation) {
            //play remove animation
            yield return StartCoroutine(LayoutAnimationRoutine(removeAnimationClip));
        }

        //destroy the object
        onDestroyable(gameObject);
    }
    /// <summary>
    /// While the clip plays, the RectTransform is marked for a layout rebuild every frame, so the
    /// surrounding layout follows the animated size.
    /// </summary>
    IEnumerator LayoutAnimationRoutine(AnimationClip clip) {
        //wait until the animation plays
        while (isAnimating) yield return null;

        animation.Play(clip.name);

        while (isAnimating) {
            LayoutRebuilder.MarkLayoutForRebuild(GetComponent<RectTransform>());
            yield return null;
        }
    }
    protected override void OnEnable() {
        base.OnEnable();
        // A countdown that was running before deactivation resumes here, because deactivation
        // stopped TimerRoutine.
        SetTimerRunning(_completeTime);
    }

    protected override void OnDisable() {
        base.OnDisable();
        OnSliderClosed();
    }

    /// <summary>
    /// Does nothing unless a finish sequence has started; in that case pending animations are
    /// cancelled and the object is handed over at once.
    /// </summary>
    public void OnSliderClosed() {
        if (_destroyOnDisable) {
            StopAllCoroutines();
            onDestroyable(gameObject);
        }
    }


    /// <summary>
    /// StopAllCoroutines also cancels any running add or finish animation. A new countdown starts
    /// only on an active object; an inactive one gets it later from OnEnable.
    /// </summary>
    public void SetTimerRunning(DateTime completeTime) {
        _completeTime = completeTime;
        timerText.gameObject.SetActive(_completeTime != DateTime.MinValue);
        StopAllCoroutines();
        if (_completeTime != DateTime.MinValue && gameObject.activeInHierarchy) {
            doItButton.gameObject.SetActive(false);
            StartCoroutine(TimerRoutine(_completeTime));
        }
    }

    /// <summary>
    /// Recomputes the remaining time every frame from TimeService.UtcNow. For example, a
    /// completeTime 90 s ahead shows 90, then about 89.98 and so on, until it reaches 0 or less and
    /// the timer is hidden; a time already in the past hides it at once.
    /// </summary>
    IEnumerator TimerRoutine(DateTime completeTime) {
        var remainingTime = completeTime - TimeService.UtcNow;
        while (remainingTime.TotalSeconds > 0) {
            remainingTime = completeTime - TimeService.UtcNow;
            timerText.timer = remainingTime;
            yield return null;
        }

        timerText.gameObject.SetActive(false);
    }
    /// <summary>
    /// Pairs each cloned panel with its resource type, so a panel can be found by type.
    /// </summary>
    struct ResourcePanelAndType {
        public ResourceRequirementPanel panel;
        public ResourceType resourceType;
        public ResourcePanelAndType(ResourceRequirementPanel panel, ResourceType resourceType) {
            this.panel = panel;
            this.resourceType = resourceType;
        }
    }
}
