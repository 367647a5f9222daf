/*
 * Shows a countdown of items still to collect. Setup sets the total, the displayed value and the
 * remaining amount to the same number. Collect and UpdateMaxAmount change only the remaining
 * amount, then restart a coroutine that moves the displayed number one step at a time toward it,
 * playing the count clip on each step. A count of zero shows a checkmark instead of the label.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CollectablePanel : MonoBehaviour, ICollectablePanel
{
    public Image icon;
    public new Animation animation;
    public AnimationClip showAnimationClip;
    public AnimationClip countAnimationClip;
    public TextMeshProUGUI countLabel;
    public CanvasGroup countLabelCanvasGroup;
    public GameObject checkmark;

    private int _toCollect;
    /// <summary>
    /// Number currently on the label; it trails _amount while the coroutine is stepping.
    /// </summary>
    private int _currentValue;
    /// <summary>
    /// Remaining count that the label animates toward.
    /// </summary>
    private int _amount;

    public void Setup(Sprite icon, int toCollect)
    {
        this.icon.sprite = icon;
        _currentValue = _amount = _toCollect = toCollect;
        SetAmountLabel(toCollect);
        this.icon.gameObject.SetActive(false);
        countLabelCanvasGroup.alpha = 0;
    }

    public void Show()
    {
        icon.gameObject.SetActive(true);
        animation.Play(showAnimationClip.name);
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

    public void Collect()
    {
        // Clamped, so collecting past zero leaves the amount at zero.
        _amount = Mathf.Max(0, _amount - 1);
        // Restarting keeps a single routine stepping the label, and the new routine continues from
        // whatever value the label already shows.
        StopAllCoroutines();
        StartCoroutine(AnimateAmountChangeRoutine());
    }

    public void UpdateMaxAmount(int toCollect)
    {
        if (toCollect > _toCollect)
        {
            // Raising the total from 5 to 7 adds 2 to the remaining amount; an equal or lower
            // total is ignored.
            _amount += toCollect - _toCollect;
            _toCollect = toCollect;
            StopAllCoroutines();
            StartCoroutine(AnimateAmountChangeRoutine());
        }
    }

    private IEnumerator AnimateAmountChangeRoutine()
    {
        // Waits for any clip already playing, such as the show animation, before counting starts.
        while (animation.isPlaying)
        {
            yield return null;
        }

        while (_currentValue != _amount)
        {
            // Moves one unit per step in either direction; for example, going from 3 to 1 shows 2,
            // then 1, each after its own clip finishes.
            _currentValue += Math.Sign(_amount - _currentValue);
            SetAmountLabel(_currentValue);
            animation.Play(countAnimationClip.name);
            while (animation.isPlaying)
            {
                yield return null;
            }
        }
    }

    private void SetAmountLabel(int amount)
    {
        var isZero = amount == 0;
        checkmark.SetActive(isZero);
        countLabel.gameObject.SetActive(!isZero);
        if (!isZero)
        {
            countLabel.SetText(amount.ToString());
        }
    }
}
