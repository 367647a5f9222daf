/*
 * Drives a boss objective panel. Setup sets the sprite and hides the icon and health bar. Show
 * reveals the icon with its show clip. SetHealthBarValue fills the bar, plays the count clip and
 * swaps the bar for a checkmark once the value reaches zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BossCollectablePanel : MonoBehaviour, ICollectablePanel
{
    public Image icon;
    public new Animation animation;
    public AnimationClip showAnimationClip;
    public AnimationClip countAnimationClip;
    public Image fillMask;
    public GameObject healthBar;
    public CanvasGroup healthBarCanvasGroup;
    public GameObject checkmark;


    public void Setup(Sprite icon)
    {
        this.icon.sprite = icon;
        this.icon.gameObject.SetActive(false);
        healthBarCanvasGroup.alpha = 0;
    }

    private void OnEnable()
    {
        // Each enable resets the bar to full, which also plays the count clip and hides the
        // checkmark.
        SetHealthBarValue(1);
    }

    public Image GetIcon()
    {
        return icon;
    }

    /// <summary>
    /// True until Show has revealed the icon and its animation has finished.
    /// </summary>
    public bool isAnimatingIcon
    {
        get { return !icon.gameObject.activeSelf || animation.isPlaying; }
    }

    public void Show()
    {
        icon.gameObject.SetActive(true);
        animation.Play(showAnimationClip.name);
    }

    public void SetHealthBarValue(float percentage)
    {
        animation.Play(countAnimationClip.name);
        // Values within 0.001 of zero, such as 0.0004, count as zero, so the bar hides and the
        // checkmark shows.
        var isZero = Math.Abs(percentage) < 0.001f;

        fillMask.fillAmount = percentage;
        healthBar.gameObject.SetActive(!isZero);
        checkmark.SetActive(isZero);
    }
}
