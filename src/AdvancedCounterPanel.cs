/*
 * Swaps the counter's number for a checkmark or cross icon unless the amount is only partly
 * earned.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvancedCounterPanel : CounterPanel
{
    public Image State;
    public Sprite Checkmark;
    public Sprite Cross;

    public override void ShowProgression(int earned, int total)
    {
        // 3 of 5 keeps the number, 0 of 5 shows the cross, and 5 of 5 or 6 of 5 shows the
        // checkmark.
        if (earned > 0 && earned < total)
        {
            base.ShowProgression(earned, total);
            State.gameObject.SetActive(false);
        }
        else
        {
            amountLabel.SetText(string.Empty);
            State.sprite = earned != 0 ? Checkmark : Cross;
            State.gameObject.SetActive(true);
        }
    }
}
