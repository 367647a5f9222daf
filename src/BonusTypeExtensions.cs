/*
 * Builds the localized name and value texts and the icon sprite for a BonusType. The localization
 * keys and the icon path come from the lowercase enum name.
 */
using System.Collections.Generic;
using UnityEngine;

public static class BonusTypeExtensions 
{
    public static string GetValueText(this BonusType bonusType, float value)
    {
        string key = "bonus.value." + bonusType.ToString().ToLower();
        // UnlimitedLives values are in seconds. Under an hour they use the minutes key, so 1800
        // shows as 30; otherwise they show in rounded hours, so 7200 shows as 2.
        if(bonusType == BonusType.UnlimitedLives)
        {
            if(value < 3600)
            {
                key = "bonus.value.unlimitedlivesmin";
                value = Mathf.RoundToInt(value/60);
            }
            else
            {
                value = Mathf.RoundToInt(value/3600);
            }
        }
        // The number is passed to the localized text as the "value" placeholder.
        return Localization.GetContent(key, new Dictionary<string, string>{{"value", value.ToString()}});
    }

    public static string GetNameText(this BonusType bonusType)
    {
        string key = "bonus.name." + bonusType.ToString().ToLower();
        return Localization.GetContent(key);
    }

    public static Sprite GetAsset(this BonusType bonusType)
    {
        // The word "lives" in a fixed icon path is replaced by the bonus type's lowercase name.
        var iconPath = "assets/assetbundlesources/common/sprites_icons/ui_icon_bonus_lives.png".Replace("lives", bonusType.ToString().ToLower());
        var sprite = Assets.GetAsset<Sprite>(iconPath);
        return sprite;
    }

}
