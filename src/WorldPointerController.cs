/*
 * Keeps a highlight mask centred over a world-space point on screen. The overlay fades in on Setup
 * and fades out on Close, after which the screen closes and the world pointer link is removed from
 * the world pool. The overlay can block input beneath it and can close itself when the world map
 * is interacted with.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WorldPointerController : UIScreen
{
    public HighlightMask highlightMask;
    public CanvasGroup canvasGroup;

    private float _screenToCanvas;
    private Vector3 _worldPosition;
    private Vector2 _canvasOffset;
    private float _fadeTime;
    private bool _fadeOutOnWorldMapInteraction;
    private bool _closing;


    private void Awake()
    {
        canvasGroup.alpha = 0;
    }

    private void Start()
    {
        // Screen pixels per canvas unit, taken from the parent's rect height.
        _screenToCanvas = (float)Screen.height / transform.parent.GetComponent<RectTransform>().rect.height;
    }

    private void LateUpdate()
    {
        // The point is projected again every frame, after the camera has moved, so the mask
        // follows it. The offset is in canvas units.
        highlightMask.center = (Vector2)Camera.main.WorldToScreenPoint(_worldPosition) / _screenToCanvas + _canvasOffset;
    }


    public void Setup(Vector3 worldPosition, Vector2 canvasOffset, Vector2 size, float fadeTime, bool fadeOutOnWorldMapInteraction, bool blockInteraction)
    {
        _worldPosition = worldPosition;
        _canvasOffset = canvasOffset;
        highlightMask.size = size;
        _fadeTime = fadeTime;
        _fadeOutOnWorldMapInteraction = fadeOutOnWorldMapInteraction;
        canvasGroup.blocksRaycasts = blockInteraction;
        _closing = false;

        // Stopping a running fade-out here keeps it from closing the screen after the new Setup.
        StopAllCoroutines();
        StartCoroutine(FadeInRoutine());
    }

    public void Close()
    {
        StopAllCoroutines();
        StartCoroutine(FadeOutRoutine());
    }

    public IEnumerator FadeInRoutine()
    {
        // Starting from the current alpha lets an interrupted fade resume where it stopped instead
        // of jumping.
        var timer = canvasGroup.alpha * _fadeTime;
        while (timer < _fadeTime)
        {
            timer += Time.deltaTime;
            canvasGroup.alpha = timer / _fadeTime;
            yield return null;
        }
        canvasGroup.alpha = 1f;
    }

    public IEnumerator FadeOutRoutine()
    {
        _closing = true;
        var timer = canvasGroup.alpha * _fadeTime;
        while (timer > 0f)
        {
            timer -= Time.deltaTime;
            canvasGroup.alpha = timer / _fadeTime;
            yield return null;
        }
        canvasGroup.alpha = 0f;
        CloseScreen();
        Pools.world.RemoveWorldPointerLink();
        _closing = false;
    }

    public void TriggerWorldMapInteraction()
    {
        // _closing keeps repeated interactions from restarting a fade-out that is already running.
        if (_fadeOutOnWorldMapInteraction && !_closing)
        {
            Close();
        }
    }
}
