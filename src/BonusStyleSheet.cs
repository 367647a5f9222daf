/*
 * Holds text materials for each bonus type in a ScriptableObject that is loaded once from
 * Resources and cached in a static field. FindFontAsset returns the material for an active bonus
 * type, falling back to the default style, or the inactive style's material when the bonus is not
 * active.
 */
using System.Linq;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class BonusStyleSheet : ScriptableObject
{
    private static BonusStyleSheet _styleSheet;
    [SerializeField]
    public BonusStyle defaultStyle;
    [SerializeField]
    public BonusStyle inactiveStyle;
    [SerializeField]
    public List<BonusStyle> styles;
    
    public Material GetFontAsset(BonusType bonusType)
    {
        var style = styles.FirstOrDefault(s => s.bonusType == bonusType);
        // When the matching style has no material, the default style's material is used.
        return style.styleMaterial ?? defaultStyle.styleMaterial;
    }
    
    public static BonusStyleSheet GetBonusStyleSheet()
    {
        // Unity's bool check is also false for a destroyed asset, so in that case the asset is
        // loaded again.
        if (!_styleSheet)
        {
            _styleSheet = Resources.Load("BonusStyles/bonusStyleSheet") as BonusStyleSheet;
        }
        return _styleSheet;
    }

    public static Material FindFontAsset(BonusType bonusType, bool active)
    {
        var bonusStyles = GetBonusStyleSheet();
        return active ? bonusStyles.GetFontAsset(bonusType) : bonusStyles.inactiveStyle.styleMaterial;
    }
}
