/*
 * Shows a granted bonus with its name, its value text using the active bonus material, and its
 * icon. Init subscribes CloseScreen to the trigger's onEnd event, so the screen closes itself when
 * that event fires.
 */
using UnityEngine;
using TMPro;

public class GrantBonusScreenController : UIScreen {

    public AnimationEventDispatcher trigger;
    public ColorFxImage bonusIcon;
    public TextMeshProUGUI bonusNameLabel;
    public TextMeshProUGUI bonusValueLabel;

    public override void Init()
    {
        this.trigger.onEnd += CloseScreen;
    }
    
    public void Setup(BonusType bonusType, float value)
    {
        this.bonusNameLabel.SetText(bonusType.GetNameText());
        this.bonusValueLabel.SetText(bonusType.GetValueText(value));
        this.bonusValueLabel.fontSharedMaterial = BonusStyleSheet.FindFontAsset(bonusType, true);
        this.bonusValueLabel.UpdateFontAsset();
        this.bonusIcon.sprite = bonusType.GetAsset();
    }

}
