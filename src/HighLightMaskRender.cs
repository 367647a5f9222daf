/*
 * Fades a screen overlay's CanvasGroup in and out with DOTween and tweens a HighlightMask's center
 * and size to spotlight a world point or a RectTransform. World positions become canvas units
 * through the UI root camera's viewport. Showing kills a running fade-out and removing kills a
 * running fade-in. The first show starts the mask at zero size on the target and fades in while it
 * grows; later shows only move and resize it. The overlay takes input only while it is shown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HighLightMaskRender : MonoBehaviour 
{
    public HighlightMask highlightMask;
    public CanvasGroup highlightMaskCanvasGroup;

    /// <summary>
    /// Set when a fade-in finishes and cleared when a fade-out finishes; it decides whether the
    /// next show resets and fades the mask.
    /// </summary>
    private bool _alreadyFadedIn;
    private bool _isTweening;
    private const float NO_FADE_TIME = 0F;

    private Sequence _sequenceIn;
    private Sequence _sequenceOut;
    private static Vector2 NULL_DIMENSIONS = new Vector2(0F, 0F);
    /// <summary>
    /// Base side for point focus: a focusSize of 1.5 gives a 768 × 768 spotlight.
    /// </summary>
    private static float IMAGE_SPRITE_DIMENSION = 512.0F;

    void Awake() 
    {
        highlightMaskCanvasGroup.alpha = 0.0f;
        highlightMaskCanvasGroup.blocksRaycasts = false;
        highlightMaskCanvasGroup.interactable = false;
    }

    public void RenderMask(float fadeTime, RectTransform rectTransform)
    {
        // The rect's sizeDelta replaces the square size, so the focusSize of 1 has no effect here.
        RenderMask(fadeTime, rectTransform.position, ResizeMask(fadeTime, 1F, rectTransform.position, new Vector2(rectTransform.sizeDelta.x, rectTransform.sizeDelta.y)));
    }

    public void RenderMask(float fadeTime, float focusSize, Vector3 position)
    {
        RenderMask(fadeTime, position, ResizeMask(fadeTime, focusSize, position, NULL_DIMENSIONS));
    }

    /// <summary>
    /// On the first show, Insert at 0 runs the fade and the resize together; once already shown,
    /// the resize alone is appended.
    /// </summary>
    private void RenderMask(float fadeTime, Vector3 position, Tween resizeMaskTween)
    {
        if (_sequenceOut != null)
        {
            _alreadyFadedIn = false;
        }
        InterruptSequence(_sequenceOut);
        InterruptSequence(_sequenceIn);
        _sequenceIn = DOTween.Sequence();

        if (_alreadyFadedIn == false)
        {
            InitializeMask(position);
            _sequenceIn.Insert(0, FadeInHightLightMaskRoutine(fadeTime));
            _sequenceIn.Insert(0, resizeMaskTween);
        }
        else
        {
            _sequenceIn.Append(resizeMaskTween);
        }

        // Clearing the field on completion or kill lets later InterruptSequence calls skip
        // sequences that have finished.
        _sequenceIn.OnComplete(() => _sequenceIn = null);
        _sequenceIn.OnKill(() => _sequenceIn = null);

        _sequenceIn.Play();
    }

    private void InitializeMask(Vector3 position)
    {
        highlightMask.size = Vector2.zero;
        highlightMask.center = MaskCenterForPosition(position);
    }

    public void RemoveMask(float fadeTime)
    {
        InterruptSequence(_sequenceIn);
        _sequenceOut = DOTween.Sequence();

        _sequenceOut
            .Append(FadeOutHightLightMaskRoutine(fadeTime));

        _sequenceOut.OnComplete(() => _sequenceOut = null);
        _sequenceOut.OnKill(() => _sequenceOut = null);

        _sequenceOut.Play();
    }

    public bool IsTweening()
    {
        return _sequenceIn != null || _sequenceOut != null;
    }

    private void InterruptSequence(Sequence sequence)
    {
        if (sequence != null)
        {
            sequence.Kill();
            sequence = null;
        }
    }

    /// <summary>
    /// Tweens center and size together over fadeTime. Viewport coordinates (0–1) are scaled by the
    /// root rect: viewport (0.5, 0.25) on a 1080 × 1920 rect gives (540, 480).
    /// </summary>
    private Tween ResizeMask(float fadeTime, float focusSize, Vector3 position, Vector2 rectDimensions)
    {
        var rootPanel = Pools.meta.uIRoot;

        //gets the position of target on the screen in the canvas
        Vector2 UIPosition;
        var screenPosition = rootPanel.camera.WorldToViewportPoint(position);

        Sequence tweenSequence = DOTween.Sequence();
        UIPosition = new Vector2(screenPosition.x * rootPanel.rectTransform.rect.width, screenPosition.y * rootPanel.rectTransform.rect.height);
        
        Vector2 targetSizeDelta = Vector2.one * IMAGE_SPRITE_DIMENSION * focusSize;
        
        // A zero vector means no rect was given, so a rect whose sizeDelta is zero also gets the
        // square size.
        if (rectDimensions != NULL_DIMENSIONS)
        {
            targetSizeDelta.x = rectDimensions.x;
            targetSizeDelta.y = rectDimensions.y;
        }

        tweenSequence.Insert(NO_FADE_TIME,  DOTween.To(() => highlightMask.center, c => highlightMask.center = c, UIPosition, fadeTime));
        tweenSequence.Insert(NO_FADE_TIME,  DOTween.To(() => highlightMask.size, s => highlightMask.size = s, targetSizeDelta, fadeTime));
        
        return tweenSequence;
    }

    private Vector2 MaskCenterForPosition(Vector3 position)
    {
        var rootPanel = Pools.meta.uIRoot;
        var screenPosition = rootPanel.camera.WorldToViewportPoint(position);
        
        return new Vector2(screenPosition.x * rootPanel.rectTransform.rect.width, screenPosition.y * rootPanel.rectTransform.rect.height);
    }

    /// <summary>
    /// Input is blocked from the start of the fade, but _alreadyFadedIn is set only when the fade
    /// finishes.
    /// </summary>
    private Tween FadeInHightLightMaskRoutine(float fadeTime)
    {
	    return highlightMaskCanvasGroup.DOFade(1, fadeTime)
            .OnStart(() => 
            {
                highlightMaskCanvasGroup.blocksRaycasts = true;
                highlightMaskCanvasGroup.interactable = true;
            })
            .OnStepComplete(() => { _alreadyFadedIn = true; });

    }

    /// <summary>
    /// Input is released as soon as the fade-out starts, before the overlay has become invisible.
    /// </summary>
    private Tween FadeOutHightLightMaskRoutine(float fadeTime)
    {
       return highlightMaskCanvasGroup.DOFade(0, fadeTime)
            .OnStart(() => 
            {
                highlightMaskCanvasGroup.blocksRaycasts = false;
                highlightMaskCanvasGroup.interactable = false;
            })
            .OnStepComplete(() => { _alreadyFadedIn = false; });
    }
}
