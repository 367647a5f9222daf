/*
 * Drives one slidable UI tab. It plays its open, close, expand and collapse Animation clips as
 * coroutines, fades the tab in through a CanvasGroup, and reports taps by Id and swipes as
 * screen-relative drag deltas. The clip routines share the _animating flag, which isAnimating
 * exposes, and each one marks the RectTransform for a layout rebuild every frame so that
 * surrounding layouts follow the animated size. SetTabState controls both visibility and whether
 * the component receives pointer events.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SliderTab : PointerListenerBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public GameObject overlappingBorder;
    public Animation animation;
    public AnimationClip openAnimationClip;
    public AnimationClip closeAnimationClip;
    public AnimationClip expandAnimationClip;
    public AnimationClip collapseAnimationClip;
    public NotificationBadgeController notificationBadgeController;

    public int Id { private get; set; }

    public bool isAnimating
    {
        get { return _animating; }
    }

    public Action<Vector2> onSwipe = delegate { };

    private bool _expanded;
    private CanvasGroup _canvasGroup;
    private bool _animating = false;
    private Coroutine _fadeRoutine;

    public float animationSpeed = 3.5f;

    public CanvasGroup canvasGroup
    {
        get
        {
            // The first access adds a new CanvasGroup component to this object and caches it in
            // _canvasGroup.
            if (_canvasGroup == null)
            {
                _canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }

            return _canvasGroup;
        }
    }

    public void SetActive(bool status)
    {
        // The border is shown while the tab is inactive and hidden while it is active.
        overlappingBorder.SetActive(!status);
    }

    public void SetTabState(bool visible, bool interactable)
    {
        if (!visible)
        {
            if (_fadeRoutine != null) StopCoroutine(_fadeRoutine);
            canvasGroup.alpha = 0;
            // Disabling the behaviour stops the EventSystem from sending it pointer and drag
            // events, so a hidden tab takes no taps or swipes.
            enabled = false;
        }
        else
        {
            if (_fadeRoutine != null) StopCoroutine(_fadeRoutine);
            // Coroutines can't start on an inactive object, so in that case alpha stays as it was.
            if (gameObject.activeInHierarchy)
            {
                _fadeRoutine = StartCoroutine(FadeInRoutine());
            }

            enabled = interactable;
        }
    }

    public void AddTapHandlers(Action<int> tapHandler)
    {
        onClick.RemoveAllListeners();
        // The lambda reads Id when the tap happens, so a later Id change is reported without
        // registering again. Clearing the listeners first keeps repeated calls from stacking
        // handlers.
        onClick.AddListener(eventData => tapHandler(Id));
    }
	
    public IEnumerator OpenTabRoutine()
    {
        _animating = true;
        animation[openAnimationClip.name].speed = animationSpeed;
        animation.Play(openAnimationClip.name);
        while (animation.isPlaying)
        {
            LayoutRebuilder.MarkLayoutForRebuild(GetComponent<RectTransform>());
            yield return null;
        }
        _animating = false;
    }

    public IEnumerator ExpandCollapseTabRoutine(bool expanded)
    {
        // A clip plays only when the requested state differs from _expanded, and _expanded flips
        // only after the clip finishes.
        if (expanded && !_expanded)
        {
            _animating = true;
            animation[expandAnimationClip.name].speed = animationSpeed;
            animation.Play(expandAnimationClip.name);
            while (animation.isPlaying)
            {
                LayoutRebuilder.MarkLayoutForRebuild(GetComponent<RectTransform>());
                yield return null;
            }
            _expanded = true;
            _animating = false;
        }
        
        if (!expanded && _expanded)
        {
            _animating = true;
            animation[collapseAnimationClip.name].speed = animationSpeed;
            animation.Play(collapseAnimationClip.name);
            while (animation.isPlaying)
            {
                LayoutRebuilder.MarkLayoutForRebuild(GetComponent<RectTransform>());
                yield return null;
            }
            _expanded = false;
            _animating = false;
        }
    }

    public IEnumerator CloseTabRoutine()
    {
        _animating = true;
        animation[closeAnimationClip.name].speed = animationSpeed;
        animation.Play(closeAnimationClip.name);
        while (animation.isPlaying)
        {
            LayoutRebuilder.MarkLayoutForRebuild(GetComponent<RectTransform>());
            yield return null;
        }
        _animating = false;
    }

    IEnumerator FadeInRoutine()
    {
        // Starting from the current alpha resumes a partial fade. Alpha 0.5 gives a timer of 0.15,
        // so full opacity arrives after the remaining 0.15 s of the 0.3 s fade.
        float timer = canvasGroup.alpha * 0.3f;
        while (timer < 0.3f)
        {
            canvasGroup.alpha = timer/0.3f;
            timer += Time.deltaTime;
            yield return null;
        }
        canvasGroup.alpha = 1f;
    }

    /// <summary>
    /// This is required even though it is empty: the EventSystem picks the drag target by
    /// IDragHandler, so without it OnBeginDrag and OnEndDrag would not be called.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        dragPos = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Dividing by screen height makes the swipe independent of resolution. A 540 px upward
        // drag on a 1080 px screen reports (0, 0.5).
        onSwipe((eventData.position - dragPos)/Screen.height);
    }

    private Vector2 dragPos;
}
