/*
 * Draws one upgrade level's card in the habitat popup. It shows the header image, the bonus icon,
 * the bonus value and name, a background for the locked, current or completed state, and a check
 * mark when completed. Current and completed both count as active, which removes the header fill,
 * the icon desaturation and the icon tint.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HabitatUpgradePanel : Button
{
    public ColorFxImage headerImage;
    public GameObject lockedBackground;
    public GameObject currentBackground;
    public GameObject completedBackground;
    public GameObject checkMark;
    public ColorFxImage bonusIcon;
    public TextMeshProUGUI bonusValueLabel;
    public TextMeshProUGUI bonusNameLabel;
    public Color lockedColor;
    public Color currentColor;
    public Color completedColor;
    public Color headerFillColor;
    public float bonusIconInactiveFillIntensity = 0.2f;

    public void SetUpgrade(HabitatUpgrade upgrade, Sprite headerSprite, bool current, bool completed)
    {
        // The habitat popup never passes both flags as true, so exactly one of the three
        // backgrounds is shown.
        bool active = current || completed;

        headerImage.sprite = headerSprite;
        headerImage.SetFillColor(headerFillColor);
        // Locked headers get full fill with headerFillColor, and active ones show the plain
        // sprite.
        headerImage.SetFillIntensity(active ? 0 : 1);

        bonusValueLabel.SetText(upgrade.bonusType.GetValueText(upgrade.bonusValue));
        // The bonus value font is looked up by bonus type and by whether the card is active.
        bonusValueLabel.fontSharedMaterial = BonusStyleSheet.FindFontAsset(upgrade.bonusType, active);
        bonusValueLabel.UpdateFontAsset();

        bonusIcon.sprite = upgrade.bonusType.GetAsset();
        bonusIcon.SetDesaturation(active ? 0 : 1);
        bonusIcon.SetFillIntensity(active ? 0 : bonusIconInactiveFillIntensity);

        bonusNameLabel.SetText(upgrade.bonusType.GetNameText());
        // Current takes priority over completed when picking the name color.
        bonusNameLabel.color = current ? currentColor : completed ? completedColor : lockedColor;

        lockedBackground.SetActive(!current && !completed);
        currentBackground.SetActive(current);
        completedBackground.SetActive(completed);

        checkMark.SetActive(completed);
    }
}
