/*
 * Plays a burst of item icons that fly from a start point to a target on the canvas. Copies of a
 * template container spawn at intervals that shrink over time, and the screen closes once every
 * copy has finished. Both entry points convert the target to canvas units in _toCanvasPosition.
 * AnimationRoutine spawns the clones and counts them in _animationsRunning, and each
 * ItemAnimationRoutine tweens its clone, fires a hit callback, plays the clone's Animation and
 * decrements the count.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SpendItemAnimationController : UIScreen
{
    public AnimationCurve acceleration;

    public float tweenDurationStart = 0.5f;
    public float animationIntervalStart = 0.5f;

    public float tweenDurationEnd = 0.2f;
    public float animationIntervalEnd = 0.1f;

    public RectTransform animationContainer;
    public Image itemImage;
    
    public System.Action onStartTween = delegate { };
    public System.Action onItemHit = delegate { };
    public System.Action onLastItemHit = delegate { };

    private Vector2 _toCanvasPosition;

    private int _animationsRunning;

    private void Start()
    {
        animationContainer.gameObject.SetActive(false);
    }

    public void Animate(Sprite ItemIcon, int amount, Vector2 fromCanvasWorldPosition, Vector3 toWorldPosition)
    {
        itemImage.sprite = ItemIcon;

        animationContainer.position = fromCanvasWorldPosition;

        // This is screen pixels per canvas unit. A 2160 px screen over a 1080-unit canvas gives 2,
        // so screen point (800, 1200) becomes (400, 600).
        float sxw = (float)Screen.height / (float)GetComponent<RectTransform>().rect.height;

        _toCanvasPosition = Camera.main.WorldToScreenPoint(toWorldPosition) / sxw;

        StartCoroutine(AnimationRoutine(amount));
    }
    
    public void AnimateCanvasSpace(Sprite ItemIcon, int amount, Vector2 fromCanvasScreenPosition, Vector3 toWorldPosition)
    {
        float sxw = (float)Screen.height / (float)GetComponent<RectTransform>().rect.height;

        itemImage.sprite = ItemIcon;

        animationContainer.position = fromCanvasScreenPosition;

        _toCanvasPosition = toWorldPosition / sxw;

        StartCoroutine(AnimationRoutine(amount));
    }

    private IEnumerator AnimationRoutine(int amount)
    {
        float lastTime = Time.time;
        float t = 0;

        _animationsRunning = amount;

        for (var i = 0; i < amount; i++)
        {
            var currentTime = Time.time;
            // t is the time elapsed since the routine began, and the curve turns it into a blend
            // factor that Lerp clamps to 0..1. With the default fields, a factor of 0.5 gives a
            // 0.35 s tween and a 0.3 s wait.
            t += currentTime - lastTime;
            lastTime = currentTime;
            var velocity = acceleration.Evaluate(t);

            var tweenDuration = Mathf.Lerp(tweenDurationStart, tweenDurationEnd, velocity);
            var container = animationContainer.CloneInHierarchy(true);

            bool lastHit = (i == amount - 1);

            StartCoroutine(ItemAnimationRoutine(container, tweenDuration, lastHit));

            var interval = Mathf.Lerp(animationIntervalStart, animationIntervalEnd, velocity);
            yield return new WaitForSeconds(interval);
        }

        // This waits for the last clones to finish before closing. With an amount of 0 the screen
        // closes at once.
        while (_animationsRunning > 0)
        {
            yield return null;
        }

        CloseScreen();
    }

    private IEnumerator ItemAnimationRoutine(RectTransform container, float tweenDuration, bool lastHitAnimation)
    {
        onStartTween();

        container.DOAnchorPosY(_toCanvasPosition.y, tweenDuration);
        var tween = container.DOAnchorPosX(_toCanvasPosition.x, tweenDuration).SetEase(Ease.OutBack);

        // Only the X tween is awaited; the Y tween uses the same duration.
        while (tween != null && tween.IsPlaying())
        {
            yield return null;
        }

        if (lastHitAnimation)
        {
            onLastItemHit();
        }
        else
        {       
            onItemHit();
        }

        var anim = container.GetComponent<Animation>();
        // Shorter tweens play the hit clip faster: 0.5 / 0.2 runs it at 2.5x speed.
        anim[anim.clip.name].speed = tweenDurationStart / tweenDuration;
        anim.Play();

        while (anim.isPlaying)
        {
            yield return null;
        }

        Destroy(container.gameObject);

        _animationsRunning--;
    }
}
