/*
 * Maps resource types to icon asset paths, sprites, single-character codes, families, item
 * categories and localized names, and maps each companion family to the item whose icon stands for
 * it. A sprite is found by going from a type to a path and then loading it, with unknown types
 * falling back to a placeholder path. Family and category come from switch statements, so any enum
 * value not named there lands in a default branch. Character codes come from Definitions.resources
 * in both directions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using NLog;

public static class ResourceTypeExtensions
{
    /// <summary>
    /// Each companion family maps to its companion item type; a family missing here makes
    /// GetFamilyKeyIcon throw KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<CompanionFamily, ResourceType> _unlockItemPerFamily =
        new Dictionary<CompanionFamily, ResourceType>()
    {
        {CompanionFamily.CompanionFamily1, ResourceType.ItemC1},
        {CompanionFamily.CompanionFamily2, ResourceType.ItemC2},
        {CompanionFamily.CompanionFamily3, ResourceType.ItemC3},
        {CompanionFamily.CompanionFamily4, ResourceType.ItemC4},
        {CompanionFamily.CompanionFamily5, ResourceType.ItemC5},
        {CompanionFamily.CompanionFamily6, ResourceType.ItemC6},
        {CompanionFamily.CompanionFamily7, ResourceType.ItemC7},
    };

    /// <summary>
    /// Looks up the family's item type, then loads that item's icon through GetAsset.
    /// </summary>
    public static Sprite GetFamilyKeyIcon(this CompanionFamily family)
    {
        return _unlockItemPerFamily[family].GetAsset();
    }

    /// <summary>
    /// Resource3 points at the placeholder image, the same path ToAssetName returns for types
    /// missing from this table.
    /// </summary>
    static readonly Dictionary<ResourceType, string> _assetNames = new Dictionary<ResourceType, string>()
    {
        {ResourceType.Currency, "assets/assetbundlesources/common/sprites_icons/iconcurrency.png"},
        {ResourceType.Resource1, "assets/assetbundlesources/common/sprites_icons/iconresource1.png"},
        {ResourceType.Resource2, "assets/assetbundlesources/common/sprites_icons/iconresource2.png"},
        {ResourceType.Resource3, "assets/assetbundlesources/common/sprites_icons/placeholder.png"},
        {ResourceType.ItemC1, "assets/assetbundlesources/common/sprites_icons/iconcompanion1.png"},
        {ResourceType.ItemC2, "assets/assetbundlesources/common/sprites_icons/iconcompanion2.png"},
        {ResourceType.ItemC3, "assets/assetbundlesources/common/sprites_icons/iconcompanion3.png"},
        {ResourceType.ItemC4, "assets/assetbundlesources/common/sprites_icons/iconcompanion4.png"},
        {ResourceType.ItemC5, "assets/assetbundlesources/common/sprites_icons/iconcompanion5.png"},
        {ResourceType.ItemC6, "assets/assetbundlesources/common/sprites_icons/iconcompanion6.png"},
        {ResourceType.ItemC7, "assets/assetbundlesources/common/sprites_icons/iconcompanion7.png"},
        {ResourceType.ItemH1, "assets/assetbundlesources/common/sprites_icons/iconhabitat1.png"},
        {ResourceType.ItemH2, "assets/assetbundlesources/common/sprites_icons/iconhabitat2.png"},
        {ResourceType.ItemH3, "assets/assetbundlesources/common/sprites_icons/iconhabitat3.png"},
        {ResourceType.ItemH4, "assets/assetbundlesources/common/sprites_icons/iconhabitat4.png"},
        {ResourceType.ItemH5, "assets/assetbundlesources/common/sprites_icons/iconhabitat5.png"},
        {ResourceType.ItemH6, "assets/assetbundlesources/common/sprites_icons/iconhabitat6.png"},
        {ResourceType.ItemH7, "assets/assetbundlesources/common/sprites_icons/iconhabitat7.png"},
        {ResourceType.ItemM, "assets/assetbundlesources/common/sprites_icons/iconm.png"},
    };

    public static string ToAssetName(this ResourceType type)
    {
        // Types missing from the table, such as Undefined, log a warning on every call and get the
        // placeholder path instead of an exception.
        if (!_assetNames.ContainsKey(type))
        {
            Log.Warn("Could not fint resource name for type: " + type);
            return "assets/assetbundlesources/common/sprites_icons/placeholder.png";
        }
        return _assetNames[type];
    }

    /// <summary>
    /// Always passes a non-null path, because ToAssetName returns either a table entry or the
    /// placeholder.
    /// </summary>
    public static Sprite GetAsset(this ResourceType type)
    {
        string assetName = type.ToAssetName();
        return Assets.GetAsset<Sprite>(assetName);
    }

    /// <summary>
    /// Scans Definitions.resources in order for the first entry whose value is this type; First
    /// throws InvalidOperationException when no entry matches.
    /// </summary>
    public static char ToChar(this ResourceType resourceType)
    {
        return Definitions.resources.First(kv => kv.Value == resourceType).Key;
    }

    /// <summary>
    /// Reverse of ToChar: reads the type directly by character key from Definitions.resources.
    /// </summary>
    public static ResourceType ToResourceType(this char c)
    {
        return Definitions.resources[c];
    }

    /// <summary>
    /// These three checks all rely on GetResourceFamily, so a change to that switch changes them
    /// too.
    /// </summary>
    public static bool IsBasicResource(this ResourceType type)
    {
        return type.GetResourceFamily() == ResourceFamily.Resources;
    }

    public static bool IsItemResource(this ResourceType type)
    {
        return type.GetResourceFamily() == ResourceFamily.Items;
    }

    public static bool IsCurrencyResource(this ResourceType type)
    {
        return type.GetResourceFamily() == ResourceFamily.Currencies;
    }

    public static ResourceFamily GetResourceFamily(this ResourceType type)
    {
        // Only Undefined, Currency and Resource1 to Resource3 are named; every other value counts
        // as an item, so ItemH3 reaches the default branch and returns Items.
        switch (type)
        {
            case ResourceType.Undefined:
                return ResourceFamily.Undefined;

            case ResourceType.Currency:
                return ResourceFamily.Currencies;

            case ResourceType.Resource1:
            case ResourceType.Resource2:
            case ResourceType.Resource3:
                return ResourceFamily.Resources;

            default:
                return ResourceFamily.Items;
        }
    }

    public static ResourceItemCategory GetItemCategory(this ResourceType type)
    {
        // Non-items skip the inner switch: Resource1 is in the Resources family, so it returns
        // Undefined.
        if (type.GetResourceFamily() == ResourceFamily.Items)
        {
            switch (type)
            {
                case ResourceType.ItemH1:
                case ResourceType.ItemH2:
                case ResourceType.ItemH3:
                case ResourceType.ItemH4:
                case ResourceType.ItemH5:
                case ResourceType.ItemH6:
                case ResourceType.ItemH7:
                    return ResourceItemCategory.HabitatItems;

                case ResourceType.ItemC1:
                case ResourceType.ItemC2:
                case ResourceType.ItemC3:
                case ResourceType.ItemC4:
                case ResourceType.ItemC5:
                case ResourceType.ItemC6:
                case ResourceType.ItemC7:
                    return ResourceItemCategory.CompanionItems;

                case ResourceType.ItemM:
                    return ResourceItemCategory.WorldExitItems;
            }
        }
        
        // An item type that no inner case names also ends up here as Undefined.
        return ResourceItemCategory.Undefined;
    }

    public static string GetNameText(this ResourceType type)
    {
        // Only the habitat items, ItemM, Resource1 and Resource2 have keys; the companion items,
        // Currency, Resource3 and Undefined all take the default branch.
        switch (type)
        {
            case ResourceType.ItemH1:
                return Localization.GetContent("item.habitat.1");

            case ResourceType.ItemH2:
                return Localization.GetContent("item.habitat.2");

            case ResourceType.ItemH3:
                return Localization.GetContent("item.habitat.3");

            case ResourceType.ItemH4:
                return Localization.GetContent("item.habitat.4");

            case ResourceType.ItemH5:
                return Localization.GetContent("item.habitat.5");

            case ResourceType.ItemH6:
                return Localization.GetContent("item.habitat.6");

            case ResourceType.ItemH7:
                return Localization.GetContent("item.habitat.7");

            case ResourceType.ItemM:
                return Localization.GetContent("item.exit.1");

            case ResourceType.Resource1:
                return Localization.GetContent("item.resource.1");

            case ResourceType.Resource2:
                return Localization.GetContent("item.resource.2");

            default:
                // The caller gets an empty string and a Unity warning rather than an exception.
                Debug.LogWarning("Failed to map resource to a localization string");
                return string.Empty;
        }
    }
}
