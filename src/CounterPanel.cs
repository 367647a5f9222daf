/*
 * Shows an icon with a count label: either a plain amount, or an "earned/total" pair such as
 * "3/10". The two-argument ShowProgression is virtual, so a subclass can change only the label
 * format.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CounterPanel : MonoBehaviour
{
	public Image icon;
	public TextMeshProUGUI amountLabel;

	public void Setup(Sprite sprite, int amount)
	{
		icon.sprite = sprite;
		amountLabel.SetText(amount.ToString());
	}

	public void Setup(Sprite sprite, string amount)
	{
		icon.sprite = sprite;
		amountLabel.SetText(amount);
	}
	
	public void ShowProgression(Sprite sprite, int earned, int total)
	{
		icon.sprite = sprite;
		ShowProgression(earned, total);
	}

	public virtual void ShowProgression(int earned, int total)
	{
		amountLabel.SetText(earned + "/" + total);
	}
}
