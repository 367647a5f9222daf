/*
 * Flies copies of a resource icon between its HUD icon and a screen position, then closes the
 * screen. Animate finds the HUD icon for the resource type, or else the inventory icon paired with
 * the type's own sprite, and converts both points into canvas units. It then starts two
 * coroutines: one staggers the image tweens within startTimeframe, and the other counts a pending
 * resource-modifier amount for that type down to zero over the same time. Callers hook
 * onSingleAnimationComplete, fired once per image, and onAnimationComplete, fired once in Close.
 * Init must run first, because it hides the images and captures the resources entity only if it
 * already has a modifier.
 */
using Entitas;
using DG.Tweening;
using TMPro;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.Services.ErrorAnalytics;

public class ResourceAnimationController : UIScreen
{
    public Image[] images;
    public RectTransform blockingLayer;
    
    public Action onSingleAnimationComplete = () => { };
    public Action onAnimationComplete  = () => { };
    private Entity _resourceModifierEntity;

    public float startTimeframe = 0.1f;

    public override void Init()
    {
        foreach (var img in images)
        {
            if (img)
                img.gameObject.SetActive(false);
        }
        
        Pool meta = Pools.meta;
        // If no modifier exists at Init, the countdown coroutine does nothing for this screen.
        if (meta.resourcesEntity.hasResourcesModifier)
            _resourceModifierEntity = Pools.meta.resourcesEntity;
    }

    public bool BlockRaycasts
    {
        get
        {
            return blockingLayer.gameObject.activeSelf;
        }
        set
        {
            blockingLayer.gameObject.SetActive(value);
        }
    }

    public void Animate(ResourceType resourceType, Vector2 targetScreenPos,
                        float animationTime, bool toTarget = true)
    {
        ErrorAnalytics.AddBreadcrumb($"ResourceAnimationController for {resourceType}");
        // find resource sprite in resources hud
        Entity[] entities = Pools.meta.GetEntities(MetaMatcher.IconLocator);

        Entity resourceEntity = entities.FirstOrDefault
            (e => e.iconLocator.key == resourceType.ToString());

        Sprite resourceSprite;
        if (resourceEntity != null)
        {
            ErrorAnalytics.AddBreadcrumb("Use Resource IconLocator for ResourceAnimationController");
            resourceSprite = resourceEntity.iconLocator.image.sprite;
        }
        else
        {
            ErrorAnalytics.AddBreadcrumb("Use Inventory IconLocator for ResourceAnimationController");
            // First throws when no inventory locator exists either.
            resourceEntity = entities.First(e => e.iconLocator.key == IconLocator.IconType.Inventory.ToString());
            resourceSprite = resourceType.GetAsset();
        }

        var cam = Pools.meta.uIRoot.camera;
        var canvasRect = Pools.meta.uIRoot.rectTransform.rect;
        var hudRect = resourceEntity.iconLocator.image.rectTransform;

        // Converts screen pixels to canvas units, e.g. a canvas 1920 tall on a 960-pixel screen
        // gives 2. The HUD point is then moved by half the size minus the pivot offset to reach
        // the rect centre, e.g. pivot (0,0) and size 100 by 100 adds (50,50).
        float scaleFactor = canvasRect.height / Screen.height;
        // measure position in ui
        Vector2 resourceHUDpos = RectTransformUtility.WorldToScreenPoint(
            cam, hudRect.position) * scaleFactor
            + hudRect.rect.size * 0.5f
            - new Vector2(hudRect.pivot.x * hudRect.rect.size.x,
                          hudRect.pivot.y * hudRect.rect.size.y);

        Vector2 targetScrPos = targetScreenPos * scaleFactor;

        var resourceSize = resourceEntity.iconLocator.image.rectTransform.sizeDelta;

        // With toTarget false the flight is reversed and runs from the target to the HUD icon.
        Vector2 from = toTarget ? resourceHUDpos : targetScrPos;
        Vector2 to = toTarget ? targetScrPos : resourceHUDpos;

        foreach (var image in images)
        {
            image.rectTransform.sizeDelta = resourceSize;
        }

        StartCoroutine(AnimationRoutine(resourceSprite, from, to, animationTime));
        StartCoroutine(ResourceModifierAnimationRoutine(resourceType, animationTime));
    }

    private IEnumerator AnimationRoutine(Sprite resourceSprite, Vector2 from, Vector2 to, float animationTime)
    {
        // With several images each tween is shortened by startTimeframe, so the last image,
        // started startTimeframe after the first, still ends at animationTime.
        float tweenDuration = images.Length != 1 ? animationTime - startTimeframe : animationTime;
        if (images.Length > 0)
        {
            StartTween(images[0], resourceSprite, from, to, tweenDuration);
            if(images.Length == 1)
            {
                // A single image closes on a timer, because the tween-based close below runs only
                // for two or more images.
                yield return new WaitForSeconds(animationTime);
                Close();
            }
        }

        float lastDelay = startTimeframe;
        if (images.Length > 2)
        {
            // The middle images get random start times in the range zero to startTimeframe, which
            // are sorted and turned into gaps between consecutive starts. lastDelay is what
            // remains, so the last image starts exactly startTimeframe after the first; e.g.
            // timeframe 0.1 with sorted 0.02 and 0.07 gives waits of 0.02, 0.05 and then 0.03.
            float[] delays = new float[images.Length - 2];
            for (int i = 0; i < delays.Length; i++)
            {
                delays[i] = UnityEngine.Random.Range(0.0f, startTimeframe);
            }
            delays = delays.OrderBy(i => i).ToArray();
            lastDelay -= delays[delays.Length - 1];
            for (int i = delays.Length - 1; i > 0; i--)
            {
                delays[i] = delays[i] - delays[i - 1];
            }
			
            for (int i = 0; i < delays.Length; i++)
            {
                yield return new WaitForSeconds(delays[i]);
                StartTween(images[i + 1], resourceSprite, from, to, tweenDuration);
            }
        }

        if(images.Length > 1)
        {
            yield return new WaitForSeconds(lastDelay);
            // Only the last image's tween closes the screen.
            StartTween(images[images.Length - 1], resourceSprite, from, to,
                   tweenDuration).OnComplete(Close);
        }
    }

    private IEnumerator ResourceModifierAnimationRoutine(ResourceType resource, float animationTime)
    {
        if (_resourceModifierEntity != null)
        {
            Dictionary<ResourceType, int> modification =
                _resourceModifierEntity.resourcesModifier.modification;
            if (modification.ContainsKey(resource))
            {
                Pool metaPool = Pools.meta;
                float t = 0;
                int modificationStartAmount = modification[resource];
                // A negative pending amount counts as earning and a positive one as spending,
                // which picks the sound.
                bool isEarning = modificationStartAmount < 0;
                PlayEarningSound(metaPool, resource, isEarning);
                while (t <= animationTime)
                {
                    t += Time.deltaTime;
                    var fadeOutValue = 1f - t / animationTime;
                    // Takes the ceiling of the shrinking share, e.g. start 10 at t over
                    // animationTime 0.25 gives 8. Max holds the factor at zero once t passes
                    // animationTime.
                    modification[resource] = (int) Mathf.Ceil(modificationStartAmount * Mathf.Max(0, fadeOutValue));
                    // The same dictionary is changed in place, so replacing the component each
                    // frame is what signals the new value to the pool.
                    metaPool.resourcesEntity.ReplaceResourcesModifier(modification);
                    yield return null;
                }
                
                // The component is removed only when no resource has a pending modification left.
                modification.Remove(resource);
                if (modification.Count == 0)
                    metaPool.resourcesEntity.RemoveResourcesModifier();
                else
                    metaPool.resourcesEntity.ReplaceResourcesModifier(modification);
            }
        }
    }

    private void PlayEarningSound(Pool metaPool, ResourceType resourceType, bool isEarning)
    {
        // Resource types other than the two handled keep None, which is still passed to
        // AddSoundEffect.
        var sound = SoundEffectName.None;
        switch (resourceType)
        {
            case ResourceType.Resource1:
            {
                sound = isEarning ? SoundEffectName.ResourceEarnWood : SoundEffectName.ResourceSpendWood;
                break;
            }
            case ResourceType.Resource2:
            {
                sound = isEarning ? SoundEffectName.ResourceEarnStone : SoundEffectName.ResourceSpendStone;
                break;
            }
        }
        metaPool.AddSoundEffect(sound);
    }

    private Tweener StartTween(Image image, Sprite sprite,
        Vector2 from, Vector2 to, float duration)
    {
        image.sprite = sprite;
        image.rectTransform.anchoredPosition = from;
        image.gameObject.SetActive(true);

        // Each image fires onSingleAnimationComplete after its own duration, independent of the
        // tweens.
        StartCoroutine(CallbackRoutine(duration, onSingleAnimationComplete));

        // Y and X tween separately, and only X uses OutBack, which gives a curved path. The Y
        // tween hides the image when it ends, and the X tween is returned so the caller can attach
        // OnComplete.
        image.rectTransform.DOAnchorPosY(to.y, duration).OnComplete(() =>
                           image.gameObject.SetActive(false));

        return image.rectTransform
            .DOAnchorPosX(to.x, duration)
            .SetEase(Ease.OutBack);
    }

    private IEnumerator CallbackRoutine(float time, Action callback)
    {
        yield return new WaitForSeconds(time);

        if (callback != null)
            callback.Invoke();
    }

    private void Close()
    {
        onAnimationComplete.Invoke();
        CloseScreen();
    }
}
