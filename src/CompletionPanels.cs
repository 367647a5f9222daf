/*
 * Three completion panels share a base that sets the icon sprite and shows or hides a badge. Each
 * subclass's Setup sets badge and icon color from its own progress: companions turn grey unless
 * freed, habitats compare a level with a fixed maximum of 3, and world progress fills an overlay
 * by current over total.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CompletionPanel : MonoBehaviour
{
	public ColorFxImage Icon;
	public Image Badge;

	protected void SetIcon(Sprite icon)
	{
		Icon.sprite = icon;
	}

	protected void ShowBadge(bool value)
	{
		Badge.gameObject.SetActive(value);
	}
}

public class CompanionCompletionPanel : CompletionPanel
{
	public void Setup(Sprite sprite, bool isFreed)
	{
		SetIcon(sprite);
		ShowBadge(isFreed);
		// Desaturation 1 shows the icon grey and 0 shows it in full color.
		Icon.desaturation = isFreed ? 0 : 1;
	}
}

public class HabitatCompletionPanel : CompletionPanel
{
	private const int MAX_HABITAT_LEVEL = 3;

	public TextMeshProUGUI Label;

	public void Setup(Sprite sprite, int level)
	{
		SetIcon(sprite);
		ShowBadge(level == MAX_HABITAT_LEVEL);
		ShowProgress(level, MAX_HABITAT_LEVEL);
	}

	protected void ShowProgress(int current, int max)
	{
		// The label is cleared only once complete: level 2 shows "2/3", level 3 shows nothing, and
		// level 0 also turns the icon grey.
		Label.text = current != max ? string.Format("{0}/{1}", current, max) : string.Empty;
		Icon.desaturation = current != 0 ? 0 : 1;
	}
}

public class WorldProgressCompletionPanel : CompletionPanel
{
	public Image Overlay;
	public TextMeshProUGUI Label;

	public void Setup(int current, int total)
	{
		ShowBadge(current == total);
		ShowProgress(current, total);
	}

	protected void ShowProgress(int current, int max)
	{
		Label.text = current != max ? string.Format("{0}/{1}", current, max) : string.Empty;
		// The float cast makes 3 of 4 give 0.75 instead of integer 0.
		Overlay.fillAmount = (float)current / max;
	}
}
