/*
 * Static tables and extension methods that map companion types and families to asset paths,
 * sprites, prefabs, homeworld ids, localization keys and family membership. Path helpers build
 * asset names from lowercased enum names by replacing a template file name. Blocker icons and
 * homeworlds come from fixed dictionaries. Family membership comes from _companionFamilyMapping,
 * which GetCompanionFamily searches by value and GetCompanions indexes by key. GetUsableCompanions
 * and GetPossibleCompanions filter the families in a weight dictionary against lists of unlocked
 * or usable companions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Alsanor.Foundation.Assets;
using UnityEngine;
using WorldMap;

public static class CompanionTypeExtensions
{
    /// <summary>
    /// Each family lists its three members in ascending level. The order matters:
    /// GetPossibleCompanions takes the first member, and GetUsableCompanions takes the last
    /// unlocked one.
    /// </summary>
    private static readonly Dictionary<CompanionFamily, CompanionType[]> _companionFamilyMapping = new Dictionary<CompanionFamily, CompanionType[]>()
    {
        {
           CompanionFamily.CompanionFamily1, new [] 
            {
                CompanionType.Companion1_1,
                CompanionType.Companion1_2,
                CompanionType.Companion1_3
            }
        },
        {
            CompanionFamily.CompanionFamily2, new []
            {
                CompanionType.Companion2_1,
                CompanionType.Companion2_2,
                CompanionType.Companion2_3
            }
        },
        {
            CompanionFamily.CompanionFamily3, new []
            {
                CompanionType.Companion3_1,
                CompanionType.Companion3_2,
                CompanionType.Companion3_3
            }
        },
        {
            CompanionFamily.CompanionFamily4, new []
            {
                CompanionType.Companion4_1,
                CompanionType.Companion4_2,
                CompanionType.Companion4_3
            }
        },
        {
            CompanionFamily.CompanionFamily5, new []
            {
                CompanionType.Companion5_1,
                CompanionType.Companion5_2,
                CompanionType.Companion5_3
            }
        },
        {
            CompanionFamily.CompanionFamily6, new []
            {
                CompanionType.Companion6_1,
                CompanionType.Companion6_2,
                CompanionType.Companion6_3
            }
        },
        {
            CompanionFamily.CompanionFamily7, new []
            {
                CompanionType.Companion7_1,
                CompanionType.Companion7_2,
                CompanionType.Companion7_3
            }
        }
    };

    /// <summary>
    /// Per-companion blocker icon paths, where member n of a family uses blocker sprite n of that
    /// family.
    /// </summary>
    private static readonly Dictionary<CompanionType, string> _blockerAssetNamesPerCompanion = new Dictionary<CompanionType, string>
    {
        {CompanionType.Companion1_1, "assets/assetbundlesources/common/sprites_icons/staticblocker1.png"},
        {CompanionType.Companion1_2, "assets/assetbundlesources/common/sprites_icons/staticblocker2.png"},
        {CompanionType.Companion1_3, "assets/assetbundlesources/common/sprites_icons/staticblocker3.png"},

        {CompanionType.Companion2_1, "assets/assetbundlesources/common/sprites_icons/movableblocker1.png"},
        {CompanionType.Companion2_2, "assets/assetbundlesources/common/sprites_icons/movableblocker2.png"},
        {CompanionType.Companion2_3, "assets/assetbundlesources/common/sprites_icons/movableblocker3.png"},

        {CompanionType.Companion3_1, "assets/assetbundlesources/common/sprites_icons/itemlover1.png"},
        {CompanionType.Companion3_2, "assets/assetbundlesources/common/sprites_icons/itemlover2.png"},
        {CompanionType.Companion3_3, "assets/assetbundlesources/common/sprites_icons/itemlover3.png"},

        {CompanionType.Companion4_1, "assets/assetbundlesources/common/sprites_icons/cage1.png"},
        {CompanionType.Companion4_2, "assets/assetbundlesources/common/sprites_icons/cage2.png"},
        {CompanionType.Companion4_3, "assets/assetbundlesources/common/sprites_icons/cage3.png"},

        {CompanionType.Companion5_1, "assets/assetbundlesources/common/sprites_icons/bandit1.png"},
        {CompanionType.Companion5_2, "assets/assetbundlesources/common/sprites_icons/bandit2.png"},
        {CompanionType.Companion5_3, "assets/assetbundlesources/common/sprites_icons/bandit3.png"},

        {CompanionType.Companion6_1, "assets/assetbundlesources/common/sprites_icons/colorblobs1.png"},
        {CompanionType.Companion6_2, "assets/assetbundlesources/common/sprites_icons/colorblobs2.png"},
        {CompanionType.Companion6_3, "assets/assetbundlesources/common/sprites_icons/colorblobs3.png"},

        {CompanionType.Companion7_1, "assets/assetbundlesources/common/sprites_icons/supergemeater1.png"},
        {CompanionType.Companion7_2, "assets/assetbundlesources/common/sprites_icons/supergemeater2.png"},
        {CompanionType.Companion7_3, "assets/assetbundlesources/common/sprites_icons/supergemeater3.png"},
    };

    /// <summary>
    /// The family-level blocker icon is the family's first sprite, the same path as its _1 member's
    /// entry in the per-companion table.
    /// </summary>
    private static readonly Dictionary<CompanionFamily, string> _blockerAssetNamesPerFamily =
        new Dictionary<CompanionFamily, string>
        {
            {CompanionFamily.CompanionFamily1, "assets/assetbundlesources/common/sprites_icons/staticblocker1.png"},
            {CompanionFamily.CompanionFamily2, "assets/assetbundlesources/common/sprites_icons/movableblocker1.png"},
            {CompanionFamily.CompanionFamily3, "assets/assetbundlesources/common/sprites_icons/itemlover1.png"},
            {CompanionFamily.CompanionFamily4, "assets/assetbundlesources/common/sprites_icons/cage1.png"},
            {CompanionFamily.CompanionFamily5, "assets/assetbundlesources/common/sprites_icons/bandit1.png"},
            {CompanionFamily.CompanionFamily6, "assets/assetbundlesources/common/sprites_icons/colorblobs1.png"},
            {CompanionFamily.CompanionFamily7, "assets/assetbundlesources/common/sprites_icons/supergemeater1.png"},
        };
    
    /// <summary>
    /// Homeworld ids are WorldId names as strings: families 1 to 3 map to world_1, 4 and 5 to
    /// world_2, and 6 and 7 to world_3.
    /// </summary>
    private static readonly Dictionary<CompanionFamily, string> _companionFamilyHomeMapping =
        new Dictionary<CompanionFamily, string>
        {
            {CompanionFamily.CompanionFamily1, WorldId.world_1.ToString()},
            {CompanionFamily.CompanionFamily2, WorldId.world_1.ToString()},
            {CompanionFamily.CompanionFamily3, WorldId.world_1.ToString()},
            {CompanionFamily.CompanionFamily4, WorldId.world_2.ToString()},
            {CompanionFamily.CompanionFamily5, WorldId.world_2.ToString()},
            {CompanionFamily.CompanionFamily6, WorldId.world_3.ToString()},
            {CompanionFamily.CompanionFamily7, WorldId.world_3.ToString()},
            
        };

    public static string ToCompanionNodeId(this CompanionType type)
    {
        // Captures the family digits and a member digit from 1 to 3, e.g. Companion3_2 gives
        // "c3_2". If the pattern does not match, both groups are empty and the result is "c_".
        var m = Regex.Match(type.ToString(), @"Companion(?<family>[0-9]*)_(?<member>[1-3])");

        return string.Format("c{0}_{1}", m.Groups["family"], m.Groups["member"]);
    }

    public static string ToIconName(this CompanionType type, CompanionIconType iconType)
    {
        // Swaps the template file name for the lowercased type and icon type names, e.g.
        // Companion2_3 gives companion2_3_ followed by the lowercased icon type and ".png" in the
        // same folder.
        var assetBundlePath = "assets/assetbundlesources/common/sprites_icons/companion1_1_idle.png";
        return assetBundlePath.Replace("companion1_1_idle.png", type.ToString().ToLower() + "_" + iconType.ToString().ToLower() + ".png");
    }

    public static Sprite GetIcon(this CompanionType type, CompanionIconType iconType)
    {
        return Assets.GetAsset<Sprite>(type.ToIconName(iconType));
    }

    public static Sprite GetBlockerIcon(this CompanionType type)
    {
        // TryGetValue makes a type without an entry return a null sprite. The family overload
        // below indexes directly and throws KeyNotFoundException instead.
        var name = string.Empty;

        return _blockerAssetNamesPerCompanion.TryGetValue(type, out name)
            ? Assets.GetAsset<Sprite>(name)
            : null;
    }

    public static CompanionController LoadCompanionController(this CompanionType type)
    {
        // Companion4_1 resolves to companions/companion4_1.prefab. The instantiated prefab must
        // contain a CompanionController somewhere in its children, or the assignment below
        // dereferences null. The type is written onto the controller after instantiation.
        var assetBundlePath = "assets/assetbundlesources/common/companions/companion1_1.prefab";
        var ccPrefab = assetBundlePath.Replace("companion1_1.prefab", type.ToString().ToLower() + ".prefab");
        var result = Assets.Instantiate<GameObject>(ccPrefab).GetComponentInChildren<CompanionController>();
        result.companionType = type;
        
        return result;
        
    }

    public static Sprite GetCompletionIcon(this CompanionType type)
    {
        // Only the "companion1_1" stem is replaced, e.g. Companion6_3 gives
        // companion6_3_collection.png in the same collection folder.
        var path =
            "assets/assetbundlesources/worldmap/sprites_companioncollection/companion1_1_collection.png"
                .Replace("companion1_1", type.ToString().ToLower());
        
        var collectionIcon = Assets.GetAsset<Sprite>(path);
        
        return collectionIcon;
    }

    /// <summary>
    /// Returns the same dictionary instance, so any change a caller makes to it affects every
    /// family lookup here.
    /// </summary>
    public static Dictionary<CompanionFamily, CompanionType[]> CompanionFamilyMapping { get { return _companionFamilyMapping; } }

        /// <summary>
        /// Returns the first type in companionTypes that belongs to the family. When none does,
        /// First throws and the catch returns false with Companion1_1 in the out value, so callers
        /// must check the result before using it.
        /// </summary>
        public static bool TryGetCompanionTypeForFamily(this CompanionFamily companionFamily, CompanionType[] companionTypes, out CompanionType companionTypeOfFamily)
        {
            try
            {
                companionTypeOfFamily = companionTypes.First(t => t.GetCompanionFamily() == companionFamily);
                return true;
            }
            catch (Exception e)
            {
                companionTypeOfFamily = CompanionType.Companion1_1;
                return false;
            }
        }

        public static CompanionFamily GetCompanionFamily(this CompanionType companionType)
        {
            var familyEntry = default(KeyValuePair<CompanionFamily, CompanionType[]>);

            try
            {
                // FirstOrDefault does not throw on a miss: a type in no family gets the default
                // pair, and its Key is the enum's zero value.
                familyEntry = CompanionFamilyMapping
                    .FirstOrDefault(kv => kv.Value.Contains(companionType));
                return familyEntry.Key;
            }
            catch (Exception e)
            {
                throw new Exception("CompanionFamily for companionType " + companionType +
                                    " is not implemented yet!");
            }
        }

        /// <summary>
        /// For each allowed family with at least one usable member, adds that family's first
        /// member, then appends all usable companions. Example: usable [Companion2_3] with family 2
        /// allowed gives [Companion2_1, Companion2_3]. If usable already holds Companion2_1, it
        /// appears twice. Only the dictionary keys are read.
        /// </summary>
        public static CompanionType[] GetPossibleCompanions(this Dictionary<CompanionFamily, int> allowedCompanionFamilies, CompanionType[] usableCompanions)
        {
            var companions = new List<CompanionType>();

            foreach (var kv in allowedCompanionFamilies)
            {
                var companionFamily = kv.Key;
                var companions4Family = companionFamily.GetCompanions();
                if (companions4Family.Any(c => usableCompanions.Contains(c)))
                {
                    companions.Add(companions4Family.FirstOrDefault());
                }
            }

            companions.AddRange(usableCompanions);
            return companions.ToArray();
        }

        /// <summary>
        /// For each allowed family, keeps its highest unlocked member in mapping order. Example:
        /// unlocked [Companion1_1, Companion1_2, Companion3_1] with families 1 to 3 allowed gives
        /// [Companion1_2, Companion3_1]. Family 2 has no unlocked member and is left out.
        /// </summary>
        public static CompanionType[] GetUsableCompanions(this Dictionary<CompanionFamily, int> allowedCompanionFamilies, CompanionType[] unlockedCompanions)
        {
            var companions = new List<CompanionType>();

            foreach (var kv in allowedCompanionFamilies)
            {
                var companionFamily = kv.Key;
                var companions4Family = companionFamily.GetCompanions();

                if (companions4Family.Any(c => unlockedCompanions.Contains(c)))
                {
                    companions.Add(companions4Family.LastOrDefault(c => unlockedCompanions.Contains(c)));
                }
            }

            return companions.ToArray();
        }

        // TEXTKEY HELPERS
        public static string GetLocalizedName( this CompanionType type )
        {
            // Looks up the text for the key built by GetNameTextkey.
            return Localization.GetContent( type.GetNameTextkey() );
        }
        public static string GetNameTextkey(this CompanionType companion)
        {
            // Keys use the lowercased enum name, e.g. Companion5_1 gives
            // "companion.name.companion5_1".
            return string.Format("companion.name.{0}", companion.ToString().ToLower());
        }
        public static string GetLongNameTextkey(this CompanionType companion)
        {
            return string.Format("companion.name.{0}.long", companion.ToString().ToLower());
        }
        public static string GetPowerNameTextkey(this CompanionType companion)
        {
            return string.Format("companion.name.{0}.power", companion.ToString().ToLower());
        }
        public static string GetMemberTextkey( this CompanionType companion )
        {
            return string.Format("companion.member.{0}", companion.ToString().ToLower( ));
        }
        public static string GetDescriptionTextkey(this CompanionType companion)
        {
            return string.Format("companion.description.{0}", companion.ToString().ToLower());
        }

        public static string GetShortDescriptionTextkey( this CompanionType companion )
        {
            // Uses the "loadingscreen." prefix, not a "companion." one.
            return string.Format( "loadingscreen.{0}", companion.ToString( ).ToLower( ) );
        }

        // FAMILY HELPERS
        public static CompanionType[] GetCompanions(this CompanionFamily family)
        {
            // Indexes the mapping directly, so a family without an entry throws
            // KeyNotFoundException.
            return CompanionFamilyMapping[family];
        }

        public static Sprite GetBlockerIcon(this CompanionFamily family)
        {
            return Assets.GetAsset<Sprite>(_blockerAssetNamesPerFamily[family]);
        }
        
        public static string GetHomeworldId(this CompanionFamily family)
        {
            // Indexes directly as well, so a family without an entry throws.
            return _companionFamilyHomeMapping[family];
        }

        public static string GetNameTextkey(this CompanionFamily family)
        {
            // E.g. CompanionFamily3 gives "companionfamily.name.companionfamily3".
            return string.Format("companionfamily.name.{0}", family.ToString().ToLower());
        }
}
