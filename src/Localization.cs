/*
 * Maps every piece of game text to a key in a per-language table. Each key is exposed as a static
 * property, or as a static method when its text has named placeholders. Init stores the loader and
 * loads the table for the current language. SetLanguage records a new language, reloads through
 * the same loader and then notifies listeners. All members share the static _properties table, so
 * a property read after a language switch returns the new text. Init must run before any text is
 * read, because the properties index the table directly and only GetContent tolerates a missing
 * table.
 */
using System;
using System.Collections.Generic;
using Entitas.Serialization.Configuration;
using KingWordGame.Localization;
using UnityEngine;

/// <summary>
/// Static, so one table, one loader and one language serve the whole process. There is no instance
/// to construct and no per-screen state, and every reader sees the same switch when SetLanguage
/// runs.
/// </summary>
public static class Localization
{
    /// <summary>
    /// The languages offered for selection, with English, the starting value of _language, among
    /// them. SetLanguage takes any SystemLanguage value and uses it for the next load.
    /// </summary>
    public static readonly SystemLanguage[] supportedLanguages =
    {
        SystemLanguage.French,
        SystemLanguage.Spanish,
        SystemLanguage.German,
        SystemLanguage.Italian,
        SystemLanguage.English
    };

    /// <summary>
    /// Starts as a no-op so the invocation list is not empty. Subscribers added with += join it,
    /// and removing them with -= leaves the no-op in place. SetLanguage can therefore call the
    /// delegate without a null check even when nobody listens.
    /// </summary>
    static Action _didSetLanguage = () => { };

    /// <summary>
    /// Exposed as an event with explicit accessors, so outside code can only add or remove handlers
    /// and cannot invoke or overwrite the private delegate. Handlers run synchronously inside
    /// SetLanguage, after the new table is in place, in the order they were added.
    /// </summary>
    public static event Action LanguageChanged
    {
        // Delegate combination appends. Adding the same handler twice makes it run twice per
        // language change, and adding null leaves the list unchanged.
        add { _didSetLanguage += value; }
        // Removes the last occurrence of a matching handler, and removing one that was never added
        // changes nothing. The delegate keeps a reference to each handler's target and keeps
        // calling it until it is removed here. A handler that throws during SetLanguage propagates
        // out of it, and the handlers after it are skipped.
        remove { _didSetLanguage -= value; }
    }

    /// <summary>
    /// The current language's key/value table. It stays null until the first load returns usable
    /// text. Every generated property indexes it directly, so reading one while it is null throws
    /// NullReferenceException. A later load that returns empty text leaves the previous table in
    /// place.
    /// </summary>
    static Properties _properties;
    /// <summary>
    /// Set by Init and reused by every later LoadProperties call. isInitialized reports whether it
    /// is non-null, not whether a table was loaded.
    /// </summary>
    static ILocalizationLoader _loader;

    /// <summary>
    /// The language used by the first load. Init does not change it, so a game that calls Init and
    /// never SetLanguage reads the English table.
    /// </summary>
    static SystemLanguage _language = SystemLanguage.English;

    // Start Generated Methods
    public static string commonTapToContinue
    {
        // Each generated getter indexes the table on every read rather than caching a string, so
        // after SetLanguage it returns the new language's text. The property name is derived from
        // its key: segments split at '.' and '_' are joined, and each later segment's first letter
        // is upper-cased. For example, common.tap_to_continue becomes commonTapToContinue. Nothing
        // here catches a failed lookup; GetContent is the call that falls back to the key.
        get { return _properties["common.tap_to_continue"]; }
    }

    public static string commonContinue
    {
        get { return _properties["common.continue"]; }
    }

    public static string commonSkip
    {
        get { return _properties["common.skip"]; }
    }

    /// <summary>
    /// The key common.finishnow has one segment after the prefix, so its name keeps the lower-case
    /// n and reads commonFinishnow, not commonFinishNow. A property's spelling follows the key's
    /// separators, not English word boundaries.
    /// </summary>
    public static string commonFinishnow
    {
        get { return _properties["common.finishnow"]; }
    }

    public static string commonQuit
    {
        get { return _properties["common.quit"]; }
    }

    public static string commonLoading
    {
        get { return _properties["common.loading"]; }
    }

    public static string commonShowMe
    {
        get { return _properties["common.show_me"]; }
    }

    public static string commonDoIt
    {
        get { return _properties["common.do_it"]; }
    }

    /// <summary>
    /// Companion text is grouped per family. There is a companionfamily.name key, then
    /// companion.member, companion.unlock and companion.description keys whose suffix n_m names
    /// family n, member m. Family 1 has three member, three unlock and three description entries.
    /// </summary>
    public static string companionfamilyNameCompanionfamily1
    {
        get { return _properties["companionfamily.name.companionfamily1"]; }
    }

    public static string companionMemberCompanion11
    {
        get { return _properties["companion.member.companion1_1"]; }
    }

    public static string companionMemberCompanion12
    {
        get { return _properties["companion.member.companion1_2"]; }
    }

    public static string companionMemberCompanion13
    {
        get { return _properties["companion.member.companion1_3"]; }
    }

    /// <summary>
    /// Callers bind to the property name, while the table is matched by the string literal alone.
    /// Renaming a key therefore means changing the literal and the text files together; the
    /// property name can stay as it is.
    /// </summary>
    public static string companionUnlockCompanion11
    {
        get { return _properties["companion.unlock.companion1_1"]; }
    }

    public static string companionUnlockCompanion12
    {
        get { return _properties["companion.unlock.companion1_2"]; }
    }

    public static string companionUnlockCompanion13
    {
        get { return _properties["companion.unlock.companion1_3"]; }
    }

    public static string companionDescriptionCompanion11
    {
        get { return _properties["companion.description.companion1_1"]; }
    }

    public static string companionDescriptionCompanion12
    {
        get { return _properties["companion.description.companion1_2"]; }
    }

    public static string companionDescriptionCompanion13
    {
        get { return _properties["companion.description.companion1_3"]; }
    }

    /// <summary>
    /// Family 2 has three member entries, but unlock and description entries exist for members 2_1
    /// and 2_2 alone. A key built at run time, such as companion.unlock.companion2_3, belongs in
    /// GetContent, which returns the key itself if the lookup throws.
    /// </summary>
    public static string companionfamilyNameCompanionfamily2
    {
        get { return _properties["companionfamily.name.companionfamily2"]; }
    }

    public static string companionMemberCompanion21
    {
        get { return _properties["companion.member.companion2_1"]; }
    }

    public static string companionMemberCompanion22
    {
        get { return _properties["companion.member.companion2_2"]; }
    }

    public static string companionMemberCompanion23
    {
        get { return _properties["companion.member.companion2_3"]; }
    }

    public static string companionUnlockCompanion21
    {
        get { return _properties["companion.unlock.companion2_1"]; }
    }

    public static string companionUnlockCompanion22
    {
        get { return _properties["companion.unlock.companion2_2"]; }
    }

    public static string companionDescriptionCompanion21
    {
        get { return _properties["companion.description.companion2_1"]; }
    }

    public static string companionDescriptionCompanion22
    {
        get { return _properties["companion.description.companion2_2"]; }
    }

    /// <summary>
    /// Family 3 repeats family 2's shape: three members, with unlock and description entries for
    /// 3_1 and 3_2.
    /// </summary>
    public static string companionfamilyNameCompanionfamily3
    {
        get { return _properties["companionfamily.name.companionfamily3"]; }
    }

    public static string companionMemberCompanion31
    {
        get { return _properties["companion.member.companion3_1"]; }
    }

    public static string companionMemberCompanion32
    {
        get { return _properties["companion.member.companion3_2"]; }
    }

    public static string companionMemberCompanion33
    {
        get { return _properties["companion.member.companion3_3"]; }
    }

    public static string companionUnlockCompanion31
    {
        get { return _properties["companion.unlock.companion3_1"]; }
    }

    public static string companionUnlockCompanion32
    {
        get { return _properties["companion.unlock.companion3_2"]; }
    }

    public static string companionDescriptionCompanion31
    {
        get { return _properties["companion.description.companion3_1"]; }
    }

    public static string companionDescriptionCompanion32
    {
        get { return _properties["companion.description.companion3_2"]; }
    }

    /// <summary>
    /// Families 4 and 5 still have three member names each, but their unlock and description
    /// entries exist for the first member alone.
    /// </summary>
    public static string companionfamilyNameCompanionfamily4
    {
        get { return _properties["companionfamily.name.companionfamily4"]; }
    }

    public static string companionMemberCompanion41
    {
        get { return _properties["companion.member.companion4_1"]; }
    }

    public static string companionMemberCompanion42
    {
        get { return _properties["companion.member.companion4_2"]; }
    }

    public static string companionMemberCompanion43
    {
        get { return _properties["companion.member.companion4_3"]; }
    }

    public static string companionUnlockCompanion41
    {
        get { return _properties["companion.unlock.companion4_1"]; }
    }

    public static string companionDescriptionCompanion41
    {
        get { return _properties["companion.description.companion4_1"]; }
    }

    public static string companionfamilyNameCompanionfamily5
    {
        get { return _properties["companionfamily.name.companionfamily5"]; }
    }

    public static string companionMemberCompanion51
    {
        get { return _properties["companion.member.companion5_1"]; }
    }

    public static string companionMemberCompanion52
    {
        get { return _properties["companion.member.companion5_2"]; }
    }

    public static string companionMemberCompanion53
    {
        get { return _properties["companion.member.companion5_3"]; }
    }

    public static string companionUnlockCompanion51
    {
        get { return _properties["companion.unlock.companion5_1"]; }
    }

    public static string companionDescriptionCompanion51
    {
        get { return _properties["companion.description.companion5_1"]; }
    }

    /// <summary>
    /// Families 6 and 7 each have a single member entry, n_1, alongside their name, unlock and
    /// description.
    /// </summary>
    public static string companionfamilyNameCompanionfamily6
    {
        get { return _properties["companionfamily.name.companionfamily6"]; }
    }

    public static string companionMemberCompanion61
    {
        get { return _properties["companion.member.companion6_1"]; }
    }

    public static string companionMemberCompanion62
    {
        get { return _properties["companion.member.companion6_2"]; }
    }

    public static string companionMemberCompanion63
    {
        get { return _properties["companion.member.companion6_3"]; }
    }

    public static string companionUnlockCompanion61
    {
        get { return _properties["companion.unlock.companion6_1"]; }
    }

    public static string companionDescriptionCompanion61
    {
        get { return _properties["companion.description.companion6_1"]; }
    }

    public static string companionfamilyNameCompanionfamily7
    {
        get { return _properties["companionfamily.name.companionfamily7"]; }
    }

    public static string companionMemberCompanion71
    {
        get { return _properties["companion.member.companion7_1"]; }
    }

    public static string companionMemberCompanion72
    {
        get { return _properties["companion.member.companion7_2"]; }
    }

    public static string companionMemberCompanion73
    {
        get { return _properties["companion.member.companion7_3"]; }
    }

    public static string companionUnlockCompanion71
    {
        get { return _properties["companion.unlock.companion7_1"]; }
    }

    public static string companionDescriptionCompanion71
    {
        get { return _properties["companion.description.companion7_1"]; }
    }

    /// <summary>
    /// Display names form a separate companion.name group. Plain names cover all seventeen members
    /// listed above, and selected members also have .long and .power variants. Each variant is its
    /// own key, so companion.name.companion1_2.long is looked up whole and is not built from the
    /// plain name's text.
    /// </summary>
    public static string companionNameCompanion11
    {
        get { return _properties["companion.name.companion1_1"]; }
    }

    public static string companionNameCompanion12
    {
        get { return _properties["companion.name.companion1_2"]; }
    }

    /// <summary>
    /// Long variants exist for 1_2, 1_3, 2_2, 2_3, 3_2, 4_2 and 5_2; the extra .long segment
    /// becomes the Long suffix in the name.
    /// </summary>
    public static string companionNameCompanion12Long
    {
        get { return _properties["companion.name.companion1_2.long"]; }
    }

    public static string companionNameCompanion13Long
    {
        get { return _properties["companion.name.companion1_3.long"]; }
    }

    public static string companionNameCompanion22Long
    {
        get { return _properties["companion.name.companion2_2.long"]; }
    }

    public static string companionNameCompanion23Long
    {
        get { return _properties["companion.name.companion2_3.long"]; }
    }

    public static string companionNameCompanion32Long
    {
        get { return _properties["companion.name.companion3_2.long"]; }
    }

    public static string companionNameCompanion42Long
    {
        get { return _properties["companion.name.companion4_2.long"]; }
    }

    public static string companionNameCompanion52Long
    {
        get { return _properties["companion.name.companion5_2.long"]; }
    }

    /// <summary>
    /// Power variants cover the same seven members as the long variants, keyed with a trailing
    /// .power segment.
    /// </summary>
    public static string companionNameCompanion12Power
    {
        get { return _properties["companion.name.companion1_2.power"]; }
    }

    public static string companionNameCompanion13Power
    {
        get { return _properties["companion.name.companion1_3.power"]; }
    }

    public static string companionNameCompanion22Power
    {
        get { return _properties["companion.name.companion2_2.power"]; }
    }

    public static string companionNameCompanion23Power
    {
        get { return _properties["companion.name.companion2_3.power"]; }
    }

    public static string companionNameCompanion32Power
    {
        get { return _properties["companion.name.companion3_2.power"]; }
    }

    public static string companionNameCompanion42Power
    {
        get { return _properties["companion.name.companion4_2.power"]; }
    }

    public static string companionNameCompanion52Power
    {
        get { return _properties["companion.name.companion5_2.power"]; }
    }

    /// <summary>
    /// The remaining plain names follow the variants in declaration order. Order in this class has
    /// no effect on lookup, since each getter names its own key.
    /// </summary>
    public static string companionNameCompanion13
    {
        get { return _properties["companion.name.companion1_3"]; }
    }

    public static string companionNameCompanion21
    {
        get { return _properties["companion.name.companion2_1"]; }
    }

    public static string companionNameCompanion22
    {
        get { return _properties["companion.name.companion2_2"]; }
    }

    public static string companionNameCompanion23
    {
        get { return _properties["companion.name.companion2_3"]; }
    }

    public static string companionNameCompanion31
    {
        get { return _properties["companion.name.companion3_1"]; }
    }

    public static string companionNameCompanion32
    {
        get { return _properties["companion.name.companion3_2"]; }
    }

    public static string companionNameCompanion33
    {
        get { return _properties["companion.name.companion3_3"]; }
    }

    public static string companionNameCompanion41
    {
        get { return _properties["companion.name.companion4_1"]; }
    }

    public static string companionNameCompanion42
    {
        get { return _properties["companion.name.companion4_2"]; }
    }

    public static string companionNameCompanion43
    {
        get { return _properties["companion.name.companion4_3"]; }
    }

    public static string companionNameCompanion51
    {
        get { return _properties["companion.name.companion5_1"]; }
    }

    public static string companionNameCompanion52
    {
        get { return _properties["companion.name.companion5_2"]; }
    }

    public static string companionNameCompanion53
    {
        get { return _properties["companion.name.companion5_3"]; }
    }

    public static string companionNameCompanion61
    {
        get { return _properties["companion.name.companion6_1"]; }
    }

    public static string companionNameCompanion71
    {
        get { return _properties["companion.name.companion7_1"]; }
    }

    /// <summary>
    /// World display names exist for worlds 1 to 3, matching the w1_, w2_ and w3_ level-name ranges
    /// further down.
    /// </summary>
    public static string world1Name
    {
        get { return _properties["world_1.name"]; }
    }

    public static string world2Name
    {
        get { return _properties["world_2.name"]; }
    }

    public static string world3Name
    {
        get { return _properties["world_3.name"]; }
    }

    public static string tutorialMapIntroDialog0
    {
        get { return _properties["tutorial.map_intro.dialog.0"]; }
    }

    /// <summary>
    /// Tutorial dialog keys end in a step index, so a sequence can be walked by building the key.
    /// For step 2, "tutorial.matching.dialog." + 2 gives tutorial.matching.dialog.2, and GetContent
    /// returns the same text as tutorialMatchingDialog2. This sequence has properties for steps 0
    /// to 2.
    /// </summary>
    public static string tutorialMatchingDialog0
    {
        get { return _properties["tutorial.matching.dialog.0"]; }
    }

    public static string tutorialMatchingDialog1
    {
        get { return _properties["tutorial.matching.dialog.1"]; }
    }

    public static string tutorialMatchingDialog2
    {
        get { return _properties["tutorial.matching.dialog.2"]; }
    }

    /// <summary>
    /// The key segment line_breaker gives LineBreaker here. Later keys spell it linebreaker, as in
    /// tutorialLinebreakerCombinationDialog0, so the two spellings are distinct keys that must each
    /// match the text files.
    /// </summary>
    public static string tutorialLineBreakerDialog0
    {
        get { return _properties["tutorial.line_breaker.dialog.0"]; }
    }

    public static string tutorialLineBreakerDialog1
    {
        get { return _properties["tutorial.line_breaker.dialog.1"]; }
    }

    public static string tutorialLineBreakerDialog2
    {
        get { return _properties["tutorial.line_breaker.dialog.2"]; }
    }

    public static string tutorialSquareDialog0
    {
        get { return _properties["tutorial.square.dialog.0"]; }
    }

    public static string tutorialSquareDialog1
    {
        get { return _properties["tutorial.square.dialog.1"]; }
    }

    public static string tutorialCompanionGemDialog0
    {
        get { return _properties["tutorial.companion_gem.dialog.0"]; }
    }

    public static string tutorialCompanionGemDialog1
    {
        get { return _properties["tutorial.companion_gem.dialog.1"]; }
    }

    public static string tutorialCompanionGemDialog2
    {
        get { return _properties["tutorial.companion_gem.dialog.2"]; }
    }

    public static string tutorialColorRemoverDialog0
    {
        get { return _properties["tutorial.color_remover.dialog.0"]; }
    }

    public static string tutorialColorRemoverDialog1
    {
        get { return _properties["tutorial.color_remover.dialog.1"]; }
    }

    public static string tutorialColorRemoverDialog2
    {
        get { return _properties["tutorial.color_remover.dialog.2"]; }
    }

    /// <summary>
    /// A digit after an underscore stays attached: bridge_0 becomes Bridge0, so
    /// tutorial.bridge_0.dialog.1 is tutorialBridge0Dialog1. The bridge_1 steps form a separate
    /// sequence with one step.
    /// </summary>
    public static string tutorialBridge0Dialog0
    {
        get { return _properties["tutorial.bridge_0.dialog.0"]; }
    }

    public static string tutorialBridge0Dialog1
    {
        get { return _properties["tutorial.bridge_0.dialog.1"]; }
    }

    public static string tutorialBridge0Dialog2
    {
        get { return _properties["tutorial.bridge_0.dialog.2"]; }
    }

    public static string tutorialBridge1Dialog0
    {
        get { return _properties["tutorial.bridge_1.dialog.0"]; }
    }

    public static string tutorialBombDialog0
    {
        get { return _properties["tutorial.bomb.dialog.0"]; }
    }

    public static string tutorialBombDialog1
    {
        get { return _properties["tutorial.bomb.dialog.1"]; }
    }

    public static string tutorialBlankDialog0
    {
        get { return _properties["tutorial.blank.dialog.0"]; }
    }

    public static string tutorialHelpCompanion0Dialog0
    {
        get { return _properties["tutorial.help_companion_0.dialog.0"]; }
    }

    public static string tutorialDiggingDialog0
    {
        get { return _properties["tutorial.digging.dialog.0"]; }
    }

    /// <summary>
    /// Keys can have more than four segments. tutorial.goo_ball.trickling.dialog.0 is distinct from
    /// tutorial.goo_ball.dialog.0 further down, although both share the same prefix.
    /// </summary>
    public static string tutorialGooBallTricklingDialog0
    {
        get { return _properties["tutorial.goo_ball.trickling.dialog.0"]; }
    }

    public static string tutorialBringdownDialog0
    {
        get { return _properties["tutorial.bringdown.dialog.0"]; }
    }

    public static string tutorialColorblobDialog0
    {
        get { return _properties["tutorial.colorblob.dialog.0"]; }
    }

    public static string tutorialOilDialog0
    {
        get { return _properties["tutorial.oil.dialog.0"]; }
    }

    public static string tutorialOilDialog1
    {
        get { return _properties["tutorial.oil.dialog.1"]; }
    }

    public static string tutorialSupergemeaterDialog0
    {
        get { return _properties["tutorial.supergemeater.dialog.0"]; }
    }

    public static string tutorialSupergemeaterDialog1
    {
        get { return _properties["tutorial.supergemeater.dialog.1"]; }
    }

    /// <summary>
    /// The boss2 and boss3 tutorials have one step each here; boss1 appears further down with three
    /// steps.
    /// </summary>
    public static string tutorialBoss2Dialog0
    {
        get { return _properties["tutorial.boss2.dialog.0"]; }
    }

    public static string tutorialBoss3Dialog0
    {
        get { return _properties["tutorial.boss3.dialog.0"]; }
    }

    /// <summary>
    /// Ten celebration lines, indexed 0 to 9. To pick one at random, index the key instead of
    /// switching over properties: Random.Range(0, 10) returning 7 gives "core.celebration." + 7,
    /// which is the entry coreCelebration7 reads. An eleventh line needs its text key, and a
    /// property only for code that reads it by name.
    /// </summary>
    public static string coreCelebration0
    {
        get { return _properties["core.celebration.0"]; }
    }

    public static string coreCelebration1
    {
        get { return _properties["core.celebration.1"]; }
    }

    public static string coreCelebration2
    {
        get { return _properties["core.celebration.2"]; }
    }

    public static string coreCelebration3
    {
        get { return _properties["core.celebration.3"]; }
    }

    public static string coreCelebration4
    {
        get { return _properties["core.celebration.4"]; }
    }

    public static string coreCelebration5
    {
        get { return _properties["core.celebration.5"]; }
    }

    public static string coreCelebration6
    {
        get { return _properties["core.celebration.6"]; }
    }

    public static string coreCelebration7
    {
        get { return _properties["core.celebration.7"]; }
    }

    public static string coreCelebration8
    {
        get { return _properties["core.celebration.8"]; }
    }

    public static string coreCelebration9
    {
        get { return _properties["core.celebration.9"]; }
    }

    public static string inventoryTitle
    {
        get { return _properties["inventory.title"]; }
    }

    public static string coreMovesLabel
    {
        get { return _properties["core.moves.label"]; }
    }

    public static string shopTitle
    {
        get { return _properties["shop.title"]; }
    }

    /// <summary>
    /// Text with placeholders gets a method instead of a property: the key is looked up through
    /// GetContent and each {name} token is replaced. For example, if shop.extra were "+{amount}
    /// moves", ShopExtraWithAmount("5") would return "+5 moves". The argument is already a string,
    /// so number formatting is up to the caller.
    /// </summary>
    public static string ShopExtraWithAmount(string amount)
    {
        // The dictionary is created with a capacity equal to its entry count, here 1, so filling
        // it does not grow its storage. Each call builds a fresh dictionary, so calls share no
        // state.
        return GetContent("shop.extra", new Dictionary<string, string>(1)
        {
            { "amount", amount }
        });
    }

    public static string shopBestdeal
    {
        get { return _properties["shop.bestdeal"]; }
    }

    public static string shopMostpopular
    {
        get { return _properties["shop.mostpopular"]; }
    }

    public static string optionsmenuTitle
    {
        get { return _properties["optionsmenu.title"]; }
    }

    public static string livesshopTitle
    {
        get { return _properties["livesshop.title"]; }
    }

    public static string livesshopOutoflivesTitle
    {
        get { return _properties["livesshop.outoflives.title"]; }
    }

    public static string livesshopBody
    {
        get { return _properties["livesshop.body"]; }
    }

    public static string livesshopRefill
    {
        get { return _properties["livesshop.refill"]; }
    }

    /// <summary>
    /// Both lives-shop hints substitute the same habitat token, each into its own key's text.
    /// </summary>
    public static string LivesshopHintMaxlifeWithHabitat(string habitat)
    {
        return GetContent("livesshop.hint.maxlife", new Dictionary<string, string>(1)
        {
            { "habitat", habitat }
        });
    }

    public static string LivesshopHintRechargetimeWithHabitat(string habitat)
    {
        return GetContent("livesshop.hint.rechargetime", new Dictionary<string, string>(1)
        {
            { "habitat", habitat }
        });
    }

    public static string livesdisplayFull
    {
        get { return _properties["livesdisplay.full"]; }
    }

    public static string companionsliderTitle
    {
        get { return _properties["companionslider.title"]; }
    }

    /// <summary>
    /// The token is matched by exact, case-sensitive text, so this entry's text must contain
    /// {worldName}. The crossworld keys further down use {worldname} in lower case, and the two
    /// spellings are not interchangeable.
    /// </summary>
    public static string CompanionsliderExploreworldTextWithWorldName(string worldName)
    {
        return GetContent("companionslider.exploreworld.text", new Dictionary<string, string>(1)
        {
            { "worldName", worldName }
        });
    }

    public static string companionsliderTeaser
    {
        get { return _properties["companionslider.teaser"]; }
    }

    public static string missionsliderTitle
    {
        get { return _properties["missionslider.title"]; }
    }

    public static string gameresultwonTitle
    {
        get { return _properties["gameresultwon.title"]; }
    }

    public static string gameresultwonRewardlabel
    {
        get { return _properties["gameresultwon.rewardlabel"]; }
    }

    public static string gameresultwonScorelabel
    {
        get { return _properties["gameresultwon.scorelabel"]; }
    }

    public static string gameresultwonGetrewards
    {
        get { return _properties["gameresultwon.getrewards"]; }
    }

    public static string gameresultwonConfirm
    {
        get { return _properties["gameresultwon.confirm"]; }
    }

    public static string gameresultwonNewhighscore
    {
        get { return _properties["gameresultwon.newhighscore"]; }
    }

    public static string gameresultlostTitle
    {
        get { return _properties["gameresultlost.title"]; }
    }

    public static string corePauseTitle
    {
        get { return _properties["core.pause.title"]; }
    }

    public static string coreOutofmovesGiveup
    {
        get { return _properties["core.outofmoves.giveup"]; }
    }

    public static string coreResultlostTitle
    {
        get { return _properties["core.resultlost.title"]; }
    }

    public static string coreResultlostSubtitle
    {
        get { return _properties["core.resultlost.subtitle"]; }
    }

    public static string objectiveCollectables
    {
        get { return _properties["objective.collectables"]; }
    }

    public static string objectiveBringdown
    {
        get { return _properties["objective.bringdown"]; }
    }

    public static string objectiveBoss1
    {
        get { return _properties["objective.boss1"]; }
    }

    public static string objectiveBoss2
    {
        get { return _properties["objective.boss2"]; }
    }

    public static string objectiveBoss3
    {
        get { return _properties["objective.boss3"]; }
    }

    public static string coreLasthurrahText
    {
        get { return _properties["core.lasthurrah.text"]; }
    }

    public static string companionpopupHelp
    {
        get { return _properties["companionpopup.help"]; }
    }

    public static string bridgepopupBuild
    {
        get { return _properties["bridgepopup.build"]; }
    }

    public static string habitatpopupTitle
    {
        get { return _properties["habitatpopup.title"]; }
    }

    /// <summary>
    /// The habitat popup buttons are indexed 0 and 1 as separate keys.
    /// </summary>
    public static string habitatpopupButton0
    {
        get { return _properties["habitatpopup.button.0"]; }
    }

    public static string habitatpopupButton1
    {
        get { return _properties["habitatpopup.button.1"]; }
    }

    public static string habitatpopupObjective
    {
        get { return _properties["habitatpopup.objective"]; }
    }

    /// <summary>
    /// Seven habitat names, habitat1 to habitat7. The item.habitat.1 to .7 entries near the end are
    /// separate keys with their own text.
    /// </summary>
    public static string habitatNameHabitat1
    {
        get { return _properties["habitat.name.habitat1"]; }
    }

    public static string habitatNameHabitat2
    {
        get { return _properties["habitat.name.habitat2"]; }
    }

    public static string habitatNameHabitat3
    {
        get { return _properties["habitat.name.habitat3"]; }
    }

    public static string habitatNameHabitat4
    {
        get { return _properties["habitat.name.habitat4"]; }
    }

    public static string habitatNameHabitat5
    {
        get { return _properties["habitat.name.habitat5"]; }
    }

    public static string habitatNameHabitat6
    {
        get { return _properties["habitat.name.habitat6"]; }
    }

    public static string habitatNameHabitat7
    {
        get { return _properties["habitat.name.habitat7"]; }
    }

    public static string habitatpopupBuilding
    {
        get { return _properties["habitatpopup.building"]; }
    }

    /// <summary>
    /// The rebuild, upgrade and final descriptions all substitute {habitat}. Replace finds nothing
    /// when a token is absent from the text, so passing a habitat for text without the token
    /// returns the text unchanged.
    /// </summary>
    public static string HabitatpopupRebuildDescriptionWithHabitat(string habitat)
    {
        return GetContent("habitatpopup.rebuild.description", new Dictionary<string, string>(1)
        {
            { "habitat", habitat }
        });
    }

    public static string HabitatpopupUpgradeDescriptionWithHabitat(string habitat)
    {
        return GetContent("habitatpopup.upgrade.description", new Dictionary<string, string>(1)
        {
            { "habitat", habitat }
        });
    }

    public static string HabitatpopupFinalDescriptionWithHabitat(string habitat)
    {
        return GetContent("habitatpopup.final.description", new Dictionary<string, string>(1)
        {
            { "habitat", habitat }
        });
    }

    /// <summary>
    /// Habitat tutorial steps are declared starting at 3, then 0 to 2 and 4 to 6. Each getter names
    /// its own key, so declaration order does not affect which text is returned.
    /// </summary>
    public static string tutorialHabitatDialog3
    {
        get { return _properties["tutorial.habitat.dialog.3"]; }
    }

    public static string tutorialHabitatDialog0
    {
        get { return _properties["tutorial.habitat.dialog.0"]; }
    }

    public static string tutorialHabitatDialog1
    {
        get { return _properties["tutorial.habitat.dialog.1"]; }
    }

    public static string tutorialHabitatDialog2
    {
        get { return _properties["tutorial.habitat.dialog.2"]; }
    }

    public static string tutorialHabitatDialog4
    {
        get { return _properties["tutorial.habitat.dialog.4"]; }
    }

    public static string tutorialHabitatDialog5
    {
        get { return _properties["tutorial.habitat.dialog.5"]; }
    }

    public static string tutorialHabitatDialog6
    {
        get { return _properties["tutorial.habitat.dialog.6"]; }
    }

    /// <summary>
    /// Two tokens are replaced in turn, in the dictionary's enumeration order. For example, text
    /// "Rebuild {habitat} for {reward}" with ("Bay", "50") gives "Rebuild Bay for 50". A value that
    /// itself contains the other token, such as a habitat of "{reward}", is replaced again if that
    /// token's pass runs later.
    /// </summary>
    public static string TutorialHabitatDialog7WithHabitatReward(string habitat, string reward)
    {
        return GetContent("tutorial.habitat.dialog.7", new Dictionary<string, string>(2)
        {
            { "habitat", habitat },
            { "reward", reward }
        });
    }

    /// <summary>
    /// Dialog steps 8 and 9 take item and habitat in that parameter order, while step 7 takes
    /// habitat and reward. Because the placeholders differ per step, a loop over indices cannot
    /// call one method for all of them.
    /// </summary>
    public static string TutorialHabitatDialog8WithItemHabitat(string item, string habitat)
    {
        return GetContent("tutorial.habitat.dialog.8", new Dictionary<string, string>(2)
        {
            { "item", item },
            { "habitat", habitat }
        });
    }

    public static string TutorialHabitatDialog9WithItemHabitat(string item, string habitat)
    {
        return GetContent("tutorial.habitat.dialog.9", new Dictionary<string, string>(2)
        {
            { "item", item },
            { "habitat", habitat }
        });
    }

    /// <summary>
    /// Step 10 has no tokens, so it is a property. If such text gains a token, callers still
    /// reading the property would show the raw {token} text.
    /// </summary>
    public static string tutorialHabitatDialog10
    {
        get { return _properties["tutorial.habitat.dialog.10"]; }
    }

    public static string TutorialHabitatItemWithItemHabitat(string item, string habitat)
    {
        return GetContent("tutorial.habitat.item", new Dictionary<string, string>(2)
        {
            { "item", item },
            { "habitat", habitat }
        });
    }

    /// <summary>
    /// Bonuses come in pairs: a bonus.name key read as a property, and a bonus.value key whose
    /// {value} token receives the amount. For example, BonusValueLivesWithValue("3") substitutes 3
    /// into the bonus.value.lives text.
    /// </summary>
    public static string bonusNameLives
    {
        get { return _properties["bonus.name.lives"]; }
    }

    public static string BonusValueLivesWithValue(string value)
    {
        return GetContent("bonus.value.lives", new Dictionary<string, string>(1)
        {
            { "value", value }
        });
    }

    public static string bonusNameExtramoves
    {
        get { return _properties["bonus.name.extramoves"]; }
    }

    public static string BonusValueExtramovesWithValue(string value)
    {
        return GetContent("bonus.value.extramoves", new Dictionary<string, string>(1)
        {
            { "value", value }
        });
    }

    public static string bonusNameUnlimitedlives
    {
        get { return _properties["bonus.name.unlimitedlives"]; }
    }

    public static string BonusValueUnlimitedlivesWithValue(string value)
    {
        return GetContent("bonus.value.unlimitedlives", new Dictionary<string, string>(1)
        {
            { "value", value }
        });
    }

    /// <summary>
    /// bonus.value.unlimitedlivesmin is a separate key from bonus.value.unlimitedlives, not a
    /// variant the method chooses; the caller decides which of the two to call.
    /// </summary>
    public static string BonusValueUnlimitedlivesminWithValue(string value)
    {
        return GetContent("bonus.value.unlimitedlivesmin", new Dictionary<string, string>(1)
        {
            { "value", value }
        });
    }

    public static string bonusNamePermanentextralives
    {
        get { return _properties["bonus.name.permanentextralives"]; }
    }

    public static string BonusValuePermanentextralivesWithValue(string value)
    {
        return GetContent("bonus.value.permanentextralives", new Dictionary<string, string>(1)
        {
            { "value", value }
        });
    }

    public static string bonusNamePermanentliverechargespeedup
    {
        get { return _properties["bonus.name.permanentliverechargespeedup"]; }
    }

    public static string BonusValuePermanentliverechargespeedupWithValue(string value)
    {
        return GetContent("bonus.value.permanentliverechargespeedup", new Dictionary<string, string>(1)
        {
            { "value", value }
        });
    }

    public static string bonusNamePermanentextramoves
    {
        get { return _properties["bonus.name.permanentextramoves"]; }
    }

    public static string BonusValuePermanentextramovesWithValue(string value)
    {
        return GetContent("bonus.value.permanentextramoves", new Dictionary<string, string>(1)
        {
            { "value", value }
        });
    }

    public static string bonusNamePermanentconstructionspeedup
    {
        get { return _properties["bonus.name.permanentconstructionspeedup"]; }
    }

    public static string BonusValuePermanentconstructionspeedupWithValue(string value)
    {
        return GetContent("bonus.value.permanentconstructionspeedup", new Dictionary<string, string>(1)
        {
            { "value", value }
        });
    }

    public static string bonusNamePermanentscorebonus
    {
        get { return _properties["bonus.name.permanentscorebonus"]; }
    }

    public static string BonusValuePermanentscorebonusWithValue(string value)
    {
        return GetContent("bonus.value.permanentscorebonus", new Dictionary<string, string>(1)
        {
            { "value", value }
        });
    }

    /// <summary>
    /// Mission titles mix forms: some keys take {companion}, some take {habitat} and some take
    /// none, according to whether the entry's text has a token.
    /// </summary>
    public static string MissionFinishcompanionnodeTitleWithCompanion(string companion)
    {
        return GetContent("mission.finishcompanionnode.title", new Dictionary<string, string>(1)
        {
            { "companion", companion }
        });
    }

    public static string MissionUnlockhabitatnodeTitleWithCompanion(string companion)
    {
        return GetContent("mission.unlockhabitatnode.title", new Dictionary<string, string>(1)
        {
            { "companion", companion }
        });
    }

    public static string missionFinishbridgenodeTitle
    {
        get { return _properties["mission.finishbridgenode.title"]; }
    }

    /// <summary>
    /// mission.finishbridgenode.title.ladder extends mission.finishbridgenode.title by one segment.
    /// The two are unrelated entries in the table, and removing the shorter one does not affect the
    /// longer.
    /// </summary>
    public static string missionFinishbridgenodeTitleLadder
    {
        get { return _properties["mission.finishbridgenode.title.ladder"]; }
    }

    public static string missionWinlevelnodeswithresourceTitleResource1
    {
        get { return _properties["mission.winlevelnodeswithresource.title.resource1"]; }
    }

    public static string missionWinlevelnodeswithresourceTitleResource2
    {
        get { return _properties["mission.winlevelnodeswithresource.title.resource2"]; }
    }

    /// <summary>
    /// resource1_resource2 collapses to Resource1Resource2 in the name, but the key still needs the
    /// underscore.
    /// </summary>
    public static string missionWinlevelnodeswithresourceTitleResource1Resource2
    {
        get { return _properties["mission.winlevelnodeswithresource.title.resource1_resource2"]; }
    }

    /// <summary>
    /// Index 0 of this title takes {companion} and index 1 takes {habitat}, so picking a title by
    /// index also picks which argument must be supplied.
    /// </summary>
    public static string MissionFinishhabitatnodeTitle0WithCompanion(string companion)
    {
        return GetContent("mission.finishhabitatnode.title.0", new Dictionary<string, string>(1)
        {
            { "companion", companion }
        });
    }

    public static string MissionFinishhabitatnodeTitle1WithHabitat(string habitat)
    {
        return GetContent("mission.finishhabitatnode.title.1", new Dictionary<string, string>(1)
        {
            { "habitat", habitat }
        });
    }

    public static string missionUnlockexitnodeTitle
    {
        get { return _properties["mission.unlockexitnode.title"]; }
    }

    public static string missionFinishexitnodeTitle
    {
        get { return _properties["mission.finishexitnode.title"]; }
    }

    public static string MissionUnlockcompanionnodeTitleWithCompanion(string companion)
    {
        return GetContent("mission.unlockcompanionnode.title", new Dictionary<string, string>(1)
        {
            { "companion", companion }
        });
    }

    /// <summary>
    /// This dialog step has no token, unlike the unlock-companion mission title just above it.
    /// </summary>
    public static string missionUnlockcompanionnodeDialog0
    {
        get { return _properties["mission.unlockcompanionnode.dialog.0"]; }
    }

    public static string tutorialRoomsDialog0
    {
        get { return _properties["tutorial.rooms.dialog.0"]; }
    }

    public static string tutorialGooBallDialog0
    {
        get { return _properties["tutorial.goo_ball.dialog.0"]; }
    }

    public static string tutorialItemloverDialog0
    {
        get { return _properties["tutorial.itemlover.dialog.0"]; }
    }

    public static string tutorialItemloverDialog1
    {
        get { return _properties["tutorial.itemlover.dialog.1"]; }
    }

    public static string tutorialFreeCompanionDialog0
    {
        get { return _properties["tutorial.free_companion.dialog.0"]; }
    }

    public static string tutorialFreeCompanionDialog1
    {
        get { return _properties["tutorial.free_companion.dialog.1"]; }
    }

    /// <summary>
    /// Combination tutorials are keyed by the pieces combined. linebreaker_bomb_combination and
    /// color_linebreaker_combination each have steps 0 and 1.
    /// </summary>
    public static string tutorialLinebreakerCombinationDialog0
    {
        get { return _properties["tutorial.linebreaker_combination.dialog.0"]; }
    }

    public static string tutorialBombCombinationDialog0
    {
        get { return _properties["tutorial.bomb_combination.dialog.0"]; }
    }

    public static string tutorialColorCombinationDialog0
    {
        get { return _properties["tutorial.color_combination.dialog.0"]; }
    }

    public static string tutorialColorCombinationDialog1
    {
        get { return _properties["tutorial.color_combination.dialog.1"]; }
    }

    public static string tutorialLinebreakerBombCombinationDialog0
    {
        get { return _properties["tutorial.linebreaker_bomb_combination.dialog.0"]; }
    }

    public static string tutorialLinebreakerBombCombinationDialog1
    {
        get { return _properties["tutorial.linebreaker_bomb_combination.dialog.1"]; }
    }

    public static string tutorialColorLinebreakerCombinationDialog0
    {
        get { return _properties["tutorial.color_linebreaker_combination.dialog.0"]; }
    }

    public static string tutorialColorLinebreakerCombinationDialog1
    {
        get { return _properties["tutorial.color_linebreaker_combination.dialog.1"]; }
    }

    /// <summary>
    /// The comp_gem_combination sequence has a property for step 1 alone.
    /// </summary>
    public static string tutorialCompGemCombinationDialog1
    {
        get { return _properties["tutorial.comp_gem_combination.dialog.1"]; }
    }

    public static string tutorialHotairballoonDialog0
    {
        get { return _properties["tutorial.hotairballoon.dialog.0"]; }
    }

    public static string tutorialHotairballoonDialog1
    {
        get { return _properties["tutorial.hotairballoon.dialog.1"]; }
    }

    public static string coreShuffleMessage
    {
        get { return _properties["core.shuffle_message"]; }
    }

    public static string tutorialBoss1Dialog0
    {
        get { return _properties["tutorial.boss1.dialog.0"]; }
    }

    public static string tutorialBoss1Dialog1
    {
        get { return _properties["tutorial.boss1.dialog.1"]; }
    }

    public static string tutorialBoss1Dialog2
    {
        get { return _properties["tutorial.boss1.dialog.2"]; }
    }

    public static string tutorialLayeredBushDialog0
    {
        get { return _properties["tutorial.layered_bush.dialog.0"]; }
    }

    /// <summary>
    /// Takes the world identifier as a string for {worldId}, so a numeric id must be converted by
    /// the caller; for example, 2.ToString() gives "2".
    /// </summary>
    public static string CompanioninfoHomelabelWithWorldId(string worldId)
    {
        return GetContent("companioninfo.homelabel", new Dictionary<string, string>(1)
        {
            { "worldId", worldId }
        });
    }

    public static string coreLasthurrahBlossomtime
    {
        get { return _properties["core.lasthurrah.blossomtime"]; }
    }

    public static string gameinfoRewardlabel
    {
        get { return _properties["gameinfo.rewardlabel"]; }
    }

    public static string gameinfoObjectivelabel
    {
        get { return _properties["gameinfo.objectivelabel"]; }
    }

    /// <summary>
    /// The amount replaces {amount} in the out-of-moves text. shop.extra uses a token of the same
    /// name, but each method substitutes only into its own key's text.
    /// </summary>
    public static string CoreOutofmovesMoremovesWithAmount(string amount)
    {
        return GetContent("core.outofmoves.moremoves", new Dictionary<string, string>(1)
        {
            { "amount", amount }
        });
    }

    public static string tutorialCompGemSupergemDialog0
    {
        get { return _properties["tutorial.comp_gem_supergem.dialog.0"]; }
    }

    public static string coreOutofmovesTitle
    {
        get { return _properties["core.outofmoves.title"]; }
    }

    /// <summary>
    /// These are the shop status lines: loading, connection failure with a retry label, and
    /// purchase failed, successful and deferred. Each is a plain lookup, and the calling code
    /// chooses which one to show.
    /// </summary>
    public static string shopLoading
    {
        get { return _properties["shop.loading"]; }
    }

    public static string shopConnectionFailed
    {
        get { return _properties["shop.connection_failed"]; }
    }

    public static string shopRetrylabel
    {
        get { return _properties["shop.retrylabel"]; }
    }

    public static string shopPurchaseFailedText
    {
        get { return _properties["shop.purchase_failed.text"]; }
    }

    public static string shopPurchaseFailedTitle
    {
        get { return _properties["shop.purchase_failed.title"]; }
    }

    public static string shopPurchaseFailedButtonLabel
    {
        get { return _properties["shop.purchase_failed.button_label"]; }
    }

    public static string shopPurchaseSuccessful
    {
        get { return _properties["shop.purchase_successful"]; }
    }

    public static string shopPurchaseDeferred
    {
        get { return _properties["shop.purchase_deferred"]; }
    }

    public static string exitnodepopupButton
    {
        get { return _properties["exitnodepopup.button"]; }
    }

    /// <summary>
    /// World browser text covers the unlocked, locked and content-teaser states, each as separate
    /// keys.
    /// </summary>
    public static string worldbrowserContentteaserTitle
    {
        get { return _properties["worldbrowser.contentteaser.title"]; }
    }

    public static string worldbrowserUnlockedLabel
    {
        get { return _properties["worldbrowser.unlocked.label"]; }
    }

    public static string worldbrowserLockedLabel
    {
        get { return _properties["worldbrowser.locked.label"]; }
    }

    public static string worldbrowserLockedDescription
    {
        get { return _properties["worldbrowser.locked.description"]; }
    }

    public static string worldbrowserLockedUnlockbutton
    {
        get { return _properties["worldbrowser.locked.unlockbutton"]; }
    }

    public static string worldbrowserLockedBody
    {
        get { return _properties["worldbrowser.locked.body"]; }
    }

    public static string worldbrowserContentteaserLabel
    {
        get { return _properties["worldbrowser.contentteaser.label"]; }
    }

    public static string worldbrowserContentteaserBody
    {
        get { return _properties["worldbrowser.contentteaser.body"]; }
    }

    public static string worldbrowserPopupTitle
    {
        get { return _properties["worldbrowser.popup.title"]; }
    }

    public static string settingsCreditsTitle
    {
        get { return _properties["settings.credits.title"]; }
    }

    public static string settingsCreditsBody
    {
        get { return _properties["settings.credits.body"]; }
    }

    /// <summary>
    /// Score bonus has two templates: text substitutes {value} and score substitutes {score}. Each
    /// method replaces only the token its name carries.
    /// </summary>
    public static string CoreScorebonusTextWithValue(string value)
    {
        return GetContent("core.scorebonus.text", new Dictionary<string, string>(1)
        {
            { "value", value }
        });
    }

    public static string CoreScorebonusScoreWithScore(string score)
    {
        return GetContent("core.scorebonus.score", new Dictionary<string, string>(1)
        {
            { "score", score }
        });
    }

    public static string tutorialTwoModLayersDialog0
    {
        get { return _properties["tutorial.two_mod_layers.dialog.0"]; }
    }

    public static string tutorialFrostingDialog0
    {
        get { return _properties["tutorial.frosting.dialog.0"]; }
    }

    public static string tutorialCagesDialog0
    {
        get { return _properties["tutorial.cages.dialog.0"]; }
    }

    public static string tutorialCagesDialog1
    {
        get { return _properties["tutorial.cages.dialog.1"]; }
    }

    public static string tutorialBanditsDialog0
    {
        get { return _properties["tutorial.bandits.dialog.0"]; }
    }

    public static string forceupdateHeader
    {
        get { return _properties["forceupdate.header"]; }
    }

    public static string forceupdateBody
    {
        get { return _properties["forceupdate.body"]; }
    }

    public static string forceupdateButton
    {
        get { return _properties["forceupdate.button"]; }
    }

    /// <summary>
    /// Two tokens, sbsId and version, both strings. If a value is null, string.Replace removes that
    /// token instead of inserting text; for example, "v{version}" with a null version becomes "v".
    /// </summary>
    public static string AppinfoWithSbsIdVersion(string sbsId, string version)
    {
        return GetContent("appinfo", new Dictionary<string, string>(2)
        {
            { "sbsId", sbsId },
            { "version", version }
        });
    }

    /// <summary>
    /// Level names for world 1 cover levels 1 to 21, each with variants a, b and c, 63 entries in
    /// all. The key w1_1a.name drops its underscore to give w11aName.
    /// </summary>
    public static string w11aName
    {
        get { return _properties["w1_1a.name"]; }
    }

    public static string w11bName
    {
        get { return _properties["w1_1b.name"]; }
    }

    public static string w11cName
    {
        get { return _properties["w1_1c.name"]; }
    }

    public static string w12aName
    {
        get { return _properties["w1_2a.name"]; }
    }

    public static string w12bName
    {
        get { return _properties["w1_2b.name"]; }
    }

    public static string w12cName
    {
        get { return _properties["w1_2c.name"]; }
    }

    public static string w13aName
    {
        get { return _properties["w1_3a.name"]; }
    }

    public static string w13bName
    {
        get { return _properties["w1_3b.name"]; }
    }

    public static string w13cName
    {
        get { return _properties["w1_3c.name"]; }
    }

    public static string w14aName
    {
        get { return _properties["w1_4a.name"]; }
    }

    public static string w14bName
    {
        get { return _properties["w1_4b.name"]; }
    }

    public static string w14cName
    {
        get { return _properties["w1_4c.name"]; }
    }

    public static string w15aName
    {
        get { return _properties["w1_5a.name"]; }
    }

    public static string w15bName
    {
        get { return _properties["w1_5b.name"]; }
    }

    public static string w15cName
    {
        get { return _properties["w1_5c.name"]; }
    }

    public static string w16aName
    {
        get { return _properties["w1_6a.name"]; }
    }

    public static string w16bName
    {
        get { return _properties["w1_6b.name"]; }
    }

    public static string w16cName
    {
        get { return _properties["w1_6c.name"]; }
    }

    public static string w17aName
    {
        get { return _properties["w1_7a.name"]; }
    }

    public static string w17bName
    {
        get { return _properties["w1_7b.name"]; }
    }

    public static string w17cName
    {
        get { return _properties["w1_7c.name"]; }
    }

    public static string w18aName
    {
        get { return _properties["w1_8a.name"]; }
    }

    public static string w18bName
    {
        get { return _properties["w1_8b.name"]; }
    }

    public static string w18cName
    {
        get { return _properties["w1_8c.name"]; }
    }

    public static string w19aName
    {
        get { return _properties["w1_9a.name"]; }
    }

    public static string w19bName
    {
        get { return _properties["w1_9b.name"]; }
    }

    public static string w19cName
    {
        get { return _properties["w1_9c.name"]; }
    }

    /// <summary>
    /// From level 10 on, the naming rule can make two keys share a name: w1_10a.name gives
    /// w110aName, and a key w11_0a.name would give the same one. Adding level keys needs a check
    /// that the derived name is not already taken.
    /// </summary>
    public static string w110aName
    {
        get { return _properties["w1_10a.name"]; }
    }

    public static string w110bName
    {
        get { return _properties["w1_10b.name"]; }
    }

    public static string w110cName
    {
        get { return _properties["w1_10c.name"]; }
    }

    public static string w111aName
    {
        get { return _properties["w1_11a.name"]; }
    }

    public static string w111bName
    {
        get { return _properties["w1_11b.name"]; }
    }

    public static string w111cName
    {
        get { return _properties["w1_11c.name"]; }
    }

    public static string w112aName
    {
        get { return _properties["w1_12a.name"]; }
    }

    public static string w112bName
    {
        get { return _properties["w1_12b.name"]; }
    }

    public static string w112cName
    {
        get { return _properties["w1_12c.name"]; }
    }

    public static string w113aName
    {
        get { return _properties["w1_13a.name"]; }
    }

    public static string w113bName
    {
        get { return _properties["w1_13b.name"]; }
    }

    public static string w113cName
    {
        get { return _properties["w1_13c.name"]; }
    }

    public static string w114aName
    {
        get { return _properties["w1_14a.name"]; }
    }

    public static string w114bName
    {
        get { return _properties["w1_14b.name"]; }
    }

    public static string w114cName
    {
        get { return _properties["w1_14c.name"]; }
    }

    public static string w115aName
    {
        get { return _properties["w1_15a.name"]; }
    }

    public static string w115bName
    {
        get { return _properties["w1_15b.name"]; }
    }

    public static string w115cName
    {
        get { return _properties["w1_15c.name"]; }
    }

    public static string w116aName
    {
        get { return _properties["w1_16a.name"]; }
    }

    public static string w116bName
    {
        get { return _properties["w1_16b.name"]; }
    }

    public static string w116cName
    {
        get { return _properties["w1_16c.name"]; }
    }

    public static string w117aName
    {
        get { return _properties["w1_17a.name"]; }
    }

    public static string w117bName
    {
        get { return _properties["w1_17b.name"]; }
    }

    public static string w117cName
    {
        get { return _properties["w1_17c.name"]; }
    }

    public static string w118aName
    {
        get { return _properties["w1_18a.name"]; }
    }

    public static string w118bName
    {
        get { return _properties["w1_18b.name"]; }
    }

    public static string w118cName
    {
        get { return _properties["w1_18c.name"]; }
    }

    public static string w119aName
    {
        get { return _properties["w1_19a.name"]; }
    }

    public static string w119bName
    {
        get { return _properties["w1_19b.name"]; }
    }

    public static string w119cName
    {
        get { return _properties["w1_19c.name"]; }
    }

    public static string w120aName
    {
        get { return _properties["w1_20a.name"]; }
    }

    public static string w120bName
    {
        get { return _properties["w1_20b.name"]; }
    }

    public static string w120cName
    {
        get { return _properties["w1_20c.name"]; }
    }

    public static string w121aName
    {
        get { return _properties["w1_21a.name"]; }
    }

    public static string w121bName
    {
        get { return _properties["w1_21b.name"]; }
    }

    public static string w121cName
    {
        get { return _properties["w1_21c.name"]; }
    }

    /// <summary>
    /// World 2 runs levels 1 to 30, again with variants a, b and c, 90 entries in all.
    /// </summary>
    public static string w21aName
    {
        get { return _properties["w2_1a.name"]; }
    }

    public static string w21bName
    {
        get { return _properties["w2_1b.name"]; }
    }

    public static string w21cName
    {
        get { return _properties["w2_1c.name"]; }
    }

    public static string w22aName
    {
        get { return _properties["w2_2a.name"]; }
    }

    public static string w22bName
    {
        get { return _properties["w2_2b.name"]; }
    }

    public static string w22cName
    {
        get { return _properties["w2_2c.name"]; }
    }

    public static string w23aName
    {
        get { return _properties["w2_3a.name"]; }
    }

    public static string w23bName
    {
        get { return _properties["w2_3b.name"]; }
    }

    public static string w23cName
    {
        get { return _properties["w2_3c.name"]; }
    }

    public static string w24aName
    {
        get { return _properties["w2_4a.name"]; }
    }

    public static string w24bName
    {
        get { return _properties["w2_4b.name"]; }
    }

    public static string w24cName
    {
        get { return _properties["w2_4c.name"]; }
    }

    public static string w25aName
    {
        get { return _properties["w2_5a.name"]; }
    }

    public static string w25bName
    {
        get { return _properties["w2_5b.name"]; }
    }

    public static string w25cName
    {
        get { return _properties["w2_5c.name"]; }
    }

    public static string w26aName
    {
        get { return _properties["w2_6a.name"]; }
    }

    public static string w26bName
    {
        get { return _properties["w2_6b.name"]; }
    }

    public static string w26cName
    {
        get { return _properties["w2_6c.name"]; }
    }

    public static string w27aName
    {
        get { return _properties["w2_7a.name"]; }
    }

    public static string w27bName
    {
        get { return _properties["w2_7b.name"]; }
    }

    public static string w27cName
    {
        get { return _properties["w2_7c.name"]; }
    }

    public static string w28aName
    {
        get { return _properties["w2_8a.name"]; }
    }

    public static string w28bName
    {
        get { return _properties["w2_8b.name"]; }
    }

    public static string w28cName
    {
        get { return _properties["w2_8c.name"]; }
    }

    public static string w29aName
    {
        get { return _properties["w2_9a.name"]; }
    }

    public static string w29bName
    {
        get { return _properties["w2_9b.name"]; }
    }

    public static string w29cName
    {
        get { return _properties["w2_9c.name"]; }
    }

    public static string w210aName
    {
        get { return _properties["w2_10a.name"]; }
    }

    public static string w210bName
    {
        get { return _properties["w2_10b.name"]; }
    }

    public static string w210cName
    {
        get { return _properties["w2_10c.name"]; }
    }

    public static string w211aName
    {
        get { return _properties["w2_11a.name"]; }
    }

    public static string w211bName
    {
        get { return _properties["w2_11b.name"]; }
    }

    public static string w211cName
    {
        get { return _properties["w2_11c.name"]; }
    }

    public static string w212aName
    {
        get { return _properties["w2_12a.name"]; }
    }

    public static string w212bName
    {
        get { return _properties["w2_12b.name"]; }
    }

    public static string w212cName
    {
        get { return _properties["w2_12c.name"]; }
    }

    public static string w213aName
    {
        get { return _properties["w2_13a.name"]; }
    }

    public static string w213bName
    {
        get { return _properties["w2_13b.name"]; }
    }

    public static string w213cName
    {
        get { return _properties["w2_13c.name"]; }
    }

    public static string w214aName
    {
        get { return _properties["w2_14a.name"]; }
    }

    public static string w214bName
    {
        get { return _properties["w2_14b.name"]; }
    }

    public static string w214cName
    {
        get { return _properties["w2_14c.name"]; }
    }

    public static string w215aName
    {
        get { return _properties["w2_15a.name"]; }
    }

    public static string w215bName
    {
        get { return _properties["w2_15b.name"]; }
    }

    public static string w215cName
    {
        get { return _properties["w2_15c.name"]; }
    }

    public static string w216aName
    {
        get { return _properties["w2_16a.name"]; }
    }

    public static string w216bName
    {
        get { return _properties["w2_16b.name"]; }
    }

    public static string w216cName
    {
        get { return _properties["w2_16c.name"]; }
    }

    public static string w217aName
    {
        get { return _properties["w2_17a.name"]; }
    }

    public static string w217bName
    {
        get { return _properties["w2_17b.name"]; }
    }

    public static string w217cName
    {
        get { return _properties["w2_17c.name"]; }
    }

    public static string w218aName
    {
        get { return _properties["w2_18a.name"]; }
    }

    public static string w218bName
    {
        get { return _properties["w2_18b.name"]; }
    }

    public static string w218cName
    {
        get { return _properties["w2_18c.name"]; }
    }

    public static string w219aName
    {
        get { return _properties["w2_19a.name"]; }
    }

    public static string w219bName
    {
        get { return _properties["w2_19b.name"]; }
    }

    public static string w219cName
    {
        get { return _properties["w2_19c.name"]; }
    }

    public static string w220aName
    {
        get { return _properties["w2_20a.name"]; }
    }

    public static string w220bName
    {
        get { return _properties["w2_20b.name"]; }
    }

    public static string w220cName
    {
        get { return _properties["w2_20c.name"]; }
    }

    public static string w221aName
    {
        get { return _properties["w2_21a.name"]; }
    }

    public static string w221bName
    {
        get { return _properties["w2_21b.name"]; }
    }

    public static string w221cName
    {
        get { return _properties["w2_21c.name"]; }
    }

    public static string w222aName
    {
        get { return _properties["w2_22a.name"]; }
    }

    public static string w222bName
    {
        get { return _properties["w2_22b.name"]; }
    }

    public static string w222cName
    {
        get { return _properties["w2_22c.name"]; }
    }

    public static string w223aName
    {
        get { return _properties["w2_23a.name"]; }
    }

    public static string w223bName
    {
        get { return _properties["w2_23b.name"]; }
    }

    public static string w223cName
    {
        get { return _properties["w2_23c.name"]; }
    }

    public static string w224aName
    {
        get { return _properties["w2_24a.name"]; }
    }

    public static string w224bName
    {
        get { return _properties["w2_24b.name"]; }
    }

    public static string w224cName
    {
        get { return _properties["w2_24c.name"]; }
    }

    public static string w225aName
    {
        get { return _properties["w2_25a.name"]; }
    }

    public static string w225bName
    {
        get { return _properties["w2_25b.name"]; }
    }

    public static string w225cName
    {
        get { return _properties["w2_25c.name"]; }
    }

    public static string w226aName
    {
        get { return _properties["w2_26a.name"]; }
    }

    public static string w226bName
    {
        get { return _properties["w2_26b.name"]; }
    }

    public static string w226cName
    {
        get { return _properties["w2_26c.name"]; }
    }

    public static string w227aName
    {
        get { return _properties["w2_27a.name"]; }
    }

    public static string w227bName
    {
        get { return _properties["w2_27b.name"]; }
    }

    public static string w227cName
    {
        get { return _properties["w2_27c.name"]; }
    }

    public static string w228aName
    {
        get { return _properties["w2_28a.name"]; }
    }

    public static string w228bName
    {
        get { return _properties["w2_28b.name"]; }
    }

    public static string w228cName
    {
        get { return _properties["w2_28c.name"]; }
    }

    public static string w229aName
    {
        get { return _properties["w2_29a.name"]; }
    }

    public static string w229bName
    {
        get { return _properties["w2_29b.name"]; }
    }

    public static string w229cName
    {
        get { return _properties["w2_29c.name"]; }
    }

    public static string w230aName
    {
        get { return _properties["w2_30a.name"]; }
    }

    public static string w230bName
    {
        get { return _properties["w2_30b.name"]; }
    }

    public static string w230cName
    {
        get { return _properties["w2_30c.name"]; }
    }

    /// <summary>
    /// These lookups run on any platform; the android segment is just part of the key.
    /// </summary>
    public static string androidQuitpopupTitle
    {
        get { return _properties["android.quitpopup.title"]; }
    }

    public static string androidQuitpopupBody
    {
        get { return _properties["android.quitpopup.body"]; }
    }

    public static string commonYes
    {
        get { return _properties["common.yes"]; }
    }

    public static string commonNo
    {
        get { return _properties["common.no"]; }
    }

    public static string helpshiftHelpbutton
    {
        get { return _properties["helpshift.helpbutton"]; }
    }

    public static string crossworldmissionpopupTitle
    {
        get { return _properties["crossworldmissionpopup.title"]; }
    }

    /// <summary>
    /// This key and crossworldshowme.body use the lower-case token {worldname}. The method inserts
    /// whatever string it receives, so the caller passes the world's display text, for example the
    /// value of world2Name.
    /// </summary>
    public static string CrossworldmissionpopupBodyWithWorldname(string worldname)
    {
        return GetContent("crossworldmissionpopup.body", new Dictionary<string, string>(1)
        {
            { "worldname", worldname }
        });
    }

    public static string CrossworldshowmeBodyWithWorldname(string worldname)
    {
        return GetContent("crossworldshowme.body", new Dictionary<string, string>(1)
        {
            { "worldname", worldname }
        });
    }

    /// <summary>
    /// World 3 runs levels 1 to 40 with variants a, b and c, 120 entries in all. It is declared
    /// after the crossworld texts, and that position has no effect on lookup.
    /// </summary>
    public static string w31aName
    {
        get { return _properties["w3_1a.name"]; }
    }

    public static string w31bName
    {
        get { return _properties["w3_1b.name"]; }
    }

    public static string w31cName
    {
        get { return _properties["w3_1c.name"]; }
    }

    public static string w32aName
    {
        get { return _properties["w3_2a.name"]; }
    }

    public static string w32bName
    {
        get { return _properties["w3_2b.name"]; }
    }

    public static string w32cName
    {
        get { return _properties["w3_2c.name"]; }
    }

    public static string w33aName
    {
        get { return _properties["w3_3a.name"]; }
    }

    public static string w33bName
    {
        get { return _properties["w3_3b.name"]; }
    }

    public static string w33cName
    {
        get { return _properties["w3_3c.name"]; }
    }

    public static string w34aName
    {
        get { return _properties["w3_4a.name"]; }
    }

    public static string w34bName
    {
        get { return _properties["w3_4b.name"]; }
    }

    public static string w34cName
    {
        get { return _properties["w3_4c.name"]; }
    }

    public static string w35aName
    {
        get { return _properties["w3_5a.name"]; }
    }

    public static string w35bName
    {
        get { return _properties["w3_5b.name"]; }
    }

    public static string w35cName
    {
        get { return _properties["w3_5c.name"]; }
    }

    public static string w36aName
    {
        get { return _properties["w3_6a.name"]; }
    }

    public static string w36bName
    {
        get { return _properties["w3_6b.name"]; }
    }

    public static string w36cName
    {
        get { return _properties["w3_6c.name"]; }
    }

    public static string w37aName
    {
        get { return _properties["w3_7a.name"]; }
    }

    public static string w37bName
    {
        get { return _properties["w3_7b.name"]; }
    }

    public static string w37cName
    {
        get { return _properties["w3_7c.name"]; }
    }

    public static string w38aName
    {
        get { return _properties["w3_8a.name"]; }
    }

    public static string w38bName
    {
        get { return _properties["w3_8b.name"]; }
    }

    public static string w38cName
    {
        get { return _properties["w3_8c.name"]; }
    }

    public static string w39aName
    {
        get { return _properties["w3_9a.name"]; }
    }

    public static string w39bName
    {
        get { return _properties["w3_9b.name"]; }
    }

    public static string w39cName
    {
        get { return _properties["w3_9c.name"]; }
    }

    public static string w310aName
    {
        get { return _properties["w3_10a.name"]; }
    }

    public static string w310bName
    {
        get { return _properties["w3_10b.name"]; }
    }

    public static string w310cName
    {
        get { return _properties["w3_10c.name"]; }
    }

    public static string w311aName
    {
        get { return _properties["w3_11a.name"]; }
    }

    public static string w311bName
    {
        get { return _properties["w3_11b.name"]; }
    }

    public static string w311cName
    {
        get { return _properties["w3_11c.name"]; }
    }

    public static string w312aName
    {
        get { return _properties["w3_12a.name"]; }
    }

    public static string w312bName
    {
        get { return _properties["w3_12b.name"]; }
    }

    public static string w312cName
    {
        get { return _properties["w3_12c.name"]; }
    }

    public static string w313aName
    {
        get { return _properties["w3_13a.name"]; }
    }

    public static string w313bName
    {
        get { return _properties["w3_13b.name"]; }
    }

    public static string w313cName
    {
        get { return _properties["w3_13c.name"]; }
    }

    public static string w314aName
    {
        get { return _properties["w3_14a.name"]; }
    }

    public static string w314bName
    {
        get { return _properties["w3_14b.name"]; }
    }

    public static string w314cName
    {
        get { return _properties["w3_14c.name"]; }
    }

    public static string w315aName
    {
        get { return _properties["w3_15a.name"]; }
    }

    public static string w315bName
    {
        get { return _properties["w3_15b.name"]; }
    }

    public static string w315cName
    {
        get { return _properties["w3_15c.name"]; }
    }

    public static string w316aName
    {
        get { return _properties["w3_16a.name"]; }
    }

    public static string w316bName
    {
        get { return _properties["w3_16b.name"]; }
    }

    public static string w316cName
    {
        get { return _properties["w3_16c.name"]; }
    }

    public static string w317aName
    {
        get { return _properties["w3_17a.name"]; }
    }

    public static string w317bName
    {
        get { return _properties["w3_17b.name"]; }
    }

    public static string w317cName
    {
        get { return _properties["w3_17c.name"]; }
    }

    public static string w318aName
    {
        get { return _properties["w3_18a.name"]; }
    }

    public static string w318bName
    {
        get { return _properties["w3_18b.name"]; }
    }

    public static string w318cName
    {
        get { return _properties["w3_18c.name"]; }
    }

    public static string w319aName
    {
        get { return _properties["w3_19a.name"]; }
    }

    public static string w319bName
    {
        get { return _properties["w3_19b.name"]; }
    }

    public static string w319cName
    {
        get { return _properties["w3_19c.name"]; }
    }

    public static string w320aName
    {
        get { return _properties["w3_20a.name"]; }
    }

    public static string w320bName
    {
        get { return _properties["w3_20b.name"]; }
    }

    public static string w320cName
    {
        get { return _properties["w3_20c.name"]; }
    }

    public static string w321aName
    {
        get { return _properties["w3_21a.name"]; }
    }

    public static string w321bName
    {
        get { return _properties["w3_21b.name"]; }
    }

    public static string w321cName
    {
        get { return _properties["w3_21c.name"]; }
    }

    public static string w322aName
    {
        get { return _properties["w3_22a.name"]; }
    }

    public static string w322bName
    {
        get { return _properties["w3_22b.name"]; }
    }

    public static string w322cName
    {
        get { return _properties["w3_22c.name"]; }
    }

    public static string w323aName
    {
        get { return _properties["w3_23a.name"]; }
    }

    public static string w323bName
    {
        get { return _properties["w3_23b.name"]; }
    }

    public static string w323cName
    {
        get { return _properties["w3_23c.name"]; }
    }

    public static string w324aName
    {
        get { return _properties["w3_24a.name"]; }
    }

    public static string w324bName
    {
        get { return _properties["w3_24b.name"]; }
    }

    public static string w324cName
    {
        get { return _properties["w3_24c.name"]; }
    }

    public static string w325aName
    {
        get { return _properties["w3_25a.name"]; }
    }

    public static string w325bName
    {
        get { return _properties["w3_25b.name"]; }
    }

    public static string w325cName
    {
        get { return _properties["w3_25c.name"]; }
    }

    public static string w326aName
    {
        get { return _properties["w3_26a.name"]; }
    }

    public static string w326bName
    {
        get { return _properties["w3_26b.name"]; }
    }

    public static string w326cName
    {
        get { return _properties["w3_26c.name"]; }
    }

    public static string w327aName
    {
        get { return _properties["w3_27a.name"]; }
    }

    public static string w327bName
    {
        get { return _properties["w3_27b.name"]; }
    }

    public static string w327cName
    {
        get { return _properties["w3_27c.name"]; }
    }

    public static string w328aName
    {
        get { return _properties["w3_28a.name"]; }
    }

    public static string w328bName
    {
        get { return _properties["w3_28b.name"]; }
    }

    public static string w328cName
    {
        get { return _properties["w3_28c.name"]; }
    }

    public static string w329aName
    {
        get { return _properties["w3_29a.name"]; }
    }

    public static string w329bName
    {
        get { return _properties["w3_29b.name"]; }
    }

    public static string w329cName
    {
        get { return _properties["w3_29c.name"]; }
    }

    public static string w330aName
    {
        get { return _properties["w3_30a.name"]; }
    }

    public static string w330bName
    {
        get { return _properties["w3_30b.name"]; }
    }

    public static string w330cName
    {
        get { return _properties["w3_30c.name"]; }
    }

    public static string w331aName
    {
        get { return _properties["w3_31a.name"]; }
    }

    public static string w331bName
    {
        get { return _properties["w3_31b.name"]; }
    }

    public static string w331cName
    {
        get { return _properties["w3_31c.name"]; }
    }

    public static string w332aName
    {
        get { return _properties["w3_32a.name"]; }
    }

    public static string w332bName
    {
        get { return _properties["w3_32b.name"]; }
    }

    public static string w332cName
    {
        get { return _properties["w3_32c.name"]; }
    }

    public static string w333aName
    {
        get { return _properties["w3_33a.name"]; }
    }

    public static string w333bName
    {
        get { return _properties["w3_33b.name"]; }
    }

    public static string w333cName
    {
        get { return _properties["w3_33c.name"]; }
    }

    public static string w334aName
    {
        get { return _properties["w3_34a.name"]; }
    }

    public static string w334bName
    {
        get { return _properties["w3_34b.name"]; }
    }

    public static string w334cName
    {
        get { return _properties["w3_34c.name"]; }
    }

    public static string w335aName
    {
        get { return _properties["w3_35a.name"]; }
    }

    public static string w335bName
    {
        get { return _properties["w3_35b.name"]; }
    }

    public static string w335cName
    {
        get { return _properties["w3_35c.name"]; }
    }

    public static string w336aName
    {
        get { return _properties["w3_36a.name"]; }
    }

    public static string w336bName
    {
        get { return _properties["w3_36b.name"]; }
    }

    public static string w336cName
    {
        get { return _properties["w3_36c.name"]; }
    }

    public static string w337aName
    {
        get { return _properties["w3_37a.name"]; }
    }

    public static string w337bName
    {
        get { return _properties["w3_37b.name"]; }
    }

    public static string w337cName
    {
        get { return _properties["w3_37c.name"]; }
    }

    public static string w338aName
    {
        get { return _properties["w3_38a.name"]; }
    }

    public static string w338bName
    {
        get { return _properties["w3_38b.name"]; }
    }

    public static string w338cName
    {
        get { return _properties["w3_38c.name"]; }
    }

    public static string w339aName
    {
        get { return _properties["w3_39a.name"]; }
    }

    public static string w339bName
    {
        get { return _properties["w3_39b.name"]; }
    }

    public static string w339cName
    {
        get { return _properties["w3_39c.name"]; }
    }

    public static string w340aName
    {
        get { return _properties["w3_40a.name"]; }
    }

    public static string w340bName
    {
        get { return _properties["w3_40b.name"]; }
    }

    public static string w340cName
    {
        get { return _properties["w3_40c.name"]; }
    }

    /// <summary>
    /// Notifications come in numbered variants 0 to 2, each a title and body pair that share the
    /// index. To pick variant 1 of refilled lives at run time, build both keys with the same
    /// number: "notification.lives.refilled." + 1 + ".title" and the matching ".body".
    /// </summary>
    public static string notificationLivesRefilled0Title
    {
        get { return _properties["notification.lives.refilled.0.title"]; }
    }

    public static string notificationLivesRefilled0Body
    {
        get { return _properties["notification.lives.refilled.0.body"]; }
    }

    public static string notificationLivesRefilled1Title
    {
        get { return _properties["notification.lives.refilled.1.title"]; }
    }

    public static string notificationLivesRefilled1Body
    {
        get { return _properties["notification.lives.refilled.1.body"]; }
    }

    public static string notificationLivesRefilled2Title
    {
        get { return _properties["notification.lives.refilled.2.title"]; }
    }

    public static string notificationLivesRefilled2Body
    {
        get { return _properties["notification.lives.refilled.2.body"]; }
    }

    public static string notificationBridgenodeFinished0Title
    {
        get { return _properties["notification.bridgenode.finished.0.title"]; }
    }

    public static string notificationBridgenodeFinished0Body
    {
        get { return _properties["notification.bridgenode.finished.0.body"]; }
    }

    public static string notificationBridgenodeFinished1Title
    {
        get { return _properties["notification.bridgenode.finished.1.title"]; }
    }

    public static string notificationBridgenodeFinished1Body
    {
        get { return _properties["notification.bridgenode.finished.1.body"]; }
    }

    public static string notificationBridgenodeFinished2Title
    {
        get { return _properties["notification.bridgenode.finished.2.title"]; }
    }

    public static string notificationBridgenodeFinished2Body
    {
        get { return _properties["notification.bridgenode.finished.2.body"]; }
    }

    /// <summary>
    /// In companion-node notifications the tokens move by variant. Variant 0 puts {companionName}
    /// in the title, variant 1 puts it in the body, and variant 2 has a body with two tokens. A
    /// sender must therefore handle each variant's title and body separately.
    /// </summary>
    public static string NotificationCompanionnodeFinished0TitleWithCompanionName(string companionName)
    {
        return GetContent("notification.companionnode.finished.0.title", new Dictionary<string, string>(1)
        {
            { "companionName", companionName }
        });
    }

    public static string notificationCompanionnodeFinished0Body
    {
        get { return _properties["notification.companionnode.finished.0.body"]; }
    }

    public static string notificationCompanionnodeFinished1Title
    {
        get { return _properties["notification.companionnode.finished.1.title"]; }
    }

    public static string NotificationCompanionnodeFinished1BodyWithCompanionName(string companionName)
    {
        return GetContent("notification.companionnode.finished.1.body", new Dictionary<string, string>(1)
        {
            { "companionName", companionName }
        });
    }

    public static string notificationCompanionnodeFinished2Title
    {
        get { return _properties["notification.companionnode.finished.2.title"]; }
    }

    public static string NotificationCompanionnodeFinished2BodyWithCompanionNameFamilyMember(string companionName, string familyMember)
    {
        return GetContent("notification.companionnode.finished.2.body", new Dictionary<string, string>(2)
        {
            { "companionName", companionName },
            { "familyMember", familyMember }
        });
    }

    public static string NotificationHabitatnodeRepaired0TitleWithCompanionName(string companionName)
    {
        return GetContent("notification.habitatnode.repaired.0.title", new Dictionary<string, string>(1)
        {
            { "companionName", companionName }
        });
    }

    public static string notificationHabitatnodeRepaired0Body
    {
        get { return _properties["notification.habitatnode.repaired.0.body"]; }
    }

    /// <summary>
    /// Variant 1's title takes {companionFamily}, unlike variant 0, which takes companionName, and
    /// variant 2, whose title has no token and whose body takes habitatName.
    /// </summary>
    public static string NotificationHabitatnodeRepaired1TitleWithCompanionFamily(string companionFamily)
    {
        return GetContent("notification.habitatnode.repaired.1.title", new Dictionary<string, string>(1)
        {
            { "companionFamily", companionFamily }
        });
    }

    public static string notificationHabitatnodeRepaired1Body
    {
        get { return _properties["notification.habitatnode.repaired.1.body"]; }
    }

    public static string notificationHabitatnodeRepaired2Title
    {
        get { return _properties["notification.habitatnode.repaired.2.title"]; }
    }

    public static string NotificationHabitatnodeRepaired2BodyWithHabitatName(string habitatName)
    {
        return GetContent("notification.habitatnode.repaired.2.body", new Dictionary<string, string>(1)
        {
            { "habitatName", habitatName }
        });
    }

    /// <summary>
    /// Upgraded-habitat notifications put {habitatName} in the titles of variants 0 and 1; variant
    /// 2 has no token in either part.
    /// </summary>
    public static string NotificationHabitatnodeUpgraded0TitleWithHabitatName(string habitatName)
    {
        return GetContent("notification.habitatnode.upgraded.0.title", new Dictionary<string, string>(1)
        {
            { "habitatName", habitatName }
        });
    }

    public static string notificationHabitatnodeUpgraded0Body
    {
        get { return _properties["notification.habitatnode.upgraded.0.body"]; }
    }

    public static string NotificationHabitatnodeUpgraded1TitleWithHabitatName(string habitatName)
    {
        return GetContent("notification.habitatnode.upgraded.1.title", new Dictionary<string, string>(1)
        {
            { "habitatName", habitatName }
        });
    }

    public static string notificationHabitatnodeUpgraded1Body
    {
        get { return _properties["notification.habitatnode.upgraded.1.body"]; }
    }

    public static string notificationHabitatnodeUpgraded2Title
    {
        get { return _properties["notification.habitatnode.upgraded.2.title"]; }
    }

    public static string notificationHabitatnodeUpgraded2Body
    {
        get { return _properties["notification.habitatnode.upgraded.2.body"]; }
    }

    /// <summary>
    /// Unused-lives notifications have three plain variants with no tokens.
    /// </summary>
    public static string notificationLivesUnused0Title
    {
        get { return _properties["notification.lives.unused.0.title"]; }
    }

    public static string notificationLivesUnused0Body
    {
        get { return _properties["notification.lives.unused.0.body"]; }
    }

    public static string notificationLivesUnused1Title
    {
        get { return _properties["notification.lives.unused.1.title"]; }
    }

    public static string notificationLivesUnused1Body
    {
        get { return _properties["notification.lives.unused.1.body"]; }
    }

    public static string notificationLivesUnused2Title
    {
        get { return _properties["notification.lives.unused.2.title"]; }
    }

    public static string notificationLivesUnused2Body
    {
        get { return _properties["notification.lives.unused.2.body"]; }
    }

    /// <summary>
    /// Retention keys carry a delay segment such as 23h or 7d. Because it starts with a digit,
    /// upper-casing its first character leaves it unchanged, which gives Retention23h0Title.
    /// </summary>
    public static string notificationRetention23h0Title
    {
        get { return _properties["notification.retention.23h.0.title"]; }
    }

    public static string notificationRetention23h0Body
    {
        get { return _properties["notification.retention.23h.0.body"]; }
    }

    public static string notificationRetention23h1Title
    {
        get { return _properties["notification.retention.23h.1.title"]; }
    }

    public static string notificationRetention23h1Body
    {
        get { return _properties["notification.retention.23h.1.body"]; }
    }

    public static string notificationRetention23h2Title
    {
        get { return _properties["notification.retention.23h.2.title"]; }
    }

    public static string notificationRetention23h2Body
    {
        get { return _properties["notification.retention.23h.2.body"]; }
    }

    public static string notificationRetention71h0Title
    {
        get { return _properties["notification.retention.71h.0.title"]; }
    }

    public static string notificationRetention71h0Body
    {
        get { return _properties["notification.retention.71h.0.body"]; }
    }

    public static string notificationRetention71h1Title
    {
        get { return _properties["notification.retention.71h.1.title"]; }
    }

    public static string notificationRetention71h1Body
    {
        get { return _properties["notification.retention.71h.1.body"]; }
    }

    public static string notificationRetention71h2Title
    {
        get { return _properties["notification.retention.71h.2.title"]; }
    }

    public static string notificationRetention71h2Body
    {
        get { return _properties["notification.retention.71h.2.body"]; }
    }

    public static string notificationRetention7d0Title
    {
        get { return _properties["notification.retention.7d.0.title"]; }
    }

    public static string notificationRetention7d0Body
    {
        get { return _properties["notification.retention.7d.0.body"]; }
    }

    public static string notificationRetention7d1Title
    {
        get { return _properties["notification.retention.7d.1.title"]; }
    }

    public static string notificationRetention7d1Body
    {
        get { return _properties["notification.retention.7d.1.body"]; }
    }

    public static string notificationRetention7d2Title
    {
        get { return _properties["notification.retention.7d.2.title"]; }
    }

    public static string notificationRetention7d2Body
    {
        get { return _properties["notification.retention.7d.2.body"]; }
    }

    public static string notificationRetention14d0Title
    {
        get { return _properties["notification.retention.14d.0.title"]; }
    }

    public static string notificationRetention14d0Body
    {
        get { return _properties["notification.retention.14d.0.body"]; }
    }

    public static string notificationRetention14d1Title
    {
        get { return _properties["notification.retention.14d.1.title"]; }
    }

    public static string notificationRetention14d1Body
    {
        get { return _properties["notification.retention.14d.1.body"]; }
    }

    public static string notificationRetention14d2Title
    {
        get { return _properties["notification.retention.14d.2.title"]; }
    }

    public static string notificationRetention14d2Body
    {
        get { return _properties["notification.retention.14d.2.body"]; }
    }

    /// <summary>
    /// The 30d group has variants 0 and 1, one fewer than the 23h, 71h, 7d and 14d groups. A random
    /// pick over this group therefore takes its index from 0 to 1.
    /// </summary>
    public static string notificationRetention30d0Title
    {
        get { return _properties["notification.retention.30d.0.title"]; }
    }

    public static string notificationRetention30d0Body
    {
        get { return _properties["notification.retention.30d.0.body"]; }
    }

    public static string notificationRetention30d1Title
    {
        get { return _properties["notification.retention.30d.1.title"]; }
    }

    public static string notificationRetention30d1Body
    {
        get { return _properties["notification.retention.30d.1.body"]; }
    }

    /// <summary>
    /// A segment with several capitals keeps them after its first letter: iOS becomes IOS, which
    /// gives notificationIOSAlertaction.
    /// </summary>
    public static string notificationIOSAlertaction
    {
        get { return _properties["notification.iOS.alertaction"]; }
    }

    public static string loadingscreenCompgem
    {
        get { return _properties["loadingscreen.compgem"]; }
    }

    /// <summary>
    /// This key has a single segment, so its property has exactly the key's spelling.
    /// </summary>
    public static string scr
    {
        get { return _properties["scr"]; }
    }

    public static string loadingscreenBomb
    {
        get { return _properties["loadingscreen.bomb"]; }
    }

    public static string loadingscreenColorremover
    {
        get { return _properties["loadingscreen.colorremover"]; }
    }

    public static string loadingscreenSupergemCombination
    {
        get { return _properties["loadingscreen.supergem.combination"]; }
    }

    public static string loadingscreenSupergemCompgem
    {
        get { return _properties["loadingscreen.supergem.compgem"]; }
    }

    /// <summary>
    /// Loading-screen companion lines use the same n_m identifiers as the companion groups and
    /// cover all seventeen members.
    /// </summary>
    public static string loadingscreenCompanion11
    {
        get { return _properties["loadingscreen.companion1_1"]; }
    }

    public static string loadingscreenCompanion12
    {
        get { return _properties["loadingscreen.companion1_2"]; }
    }

    public static string loadingscreenCompanion13
    {
        get { return _properties["loadingscreen.companion1_3"]; }
    }

    public static string loadingscreenCompanion21
    {
        get { return _properties["loadingscreen.companion2_1"]; }
    }

    public static string loadingscreenCompanion22
    {
        get { return _properties["loadingscreen.companion2_2"]; }
    }

    public static string loadingscreenCompanion23
    {
        get { return _properties["loadingscreen.companion2_3"]; }
    }

    public static string loadingscreenCompanion31
    {
        get { return _properties["loadingscreen.companion3_1"]; }
    }

    public static string loadingscreenCompanion32
    {
        get { return _properties["loadingscreen.companion3_2"]; }
    }

    public static string loadingscreenCompanion33
    {
        get { return _properties["loadingscreen.companion3_3"]; }
    }

    public static string loadingscreenCompanion41
    {
        get { return _properties["loadingscreen.companion4_1"]; }
    }

    public static string loadingscreenCompanion42
    {
        get { return _properties["loadingscreen.companion4_2"]; }
    }

    public static string loadingscreenCompanion43
    {
        get { return _properties["loadingscreen.companion4_3"]; }
    }

    public static string loadingscreenCompanion51
    {
        get { return _properties["loadingscreen.companion5_1"]; }
    }

    public static string loadingscreenCompanion52
    {
        get { return _properties["loadingscreen.companion5_2"]; }
    }

    public static string loadingscreenCompanion53
    {
        get { return _properties["loadingscreen.companion5_3"]; }
    }

    public static string loadingscreenCompanion61
    {
        get { return _properties["loadingscreen.companion6_1"]; }
    }

    public static string loadingscreenCompanion71
    {
        get { return _properties["loadingscreen.companion7_1"]; }
    }

    /// <summary>
    /// Freeze tutorial texts cover the same seventeen companions, one key per member. A companion's
    /// n_m id can therefore build either key, for example "tutorial.freeze.companion" + "4_2" gives
    /// the entry read by tutorialFreezeCompanion42.
    /// </summary>
    public static string tutorialFreezeCompanion11
    {
        get { return _properties["tutorial.freeze.companion1_1"]; }
    }

    public static string tutorialFreezeCompanion12
    {
        get { return _properties["tutorial.freeze.companion1_2"]; }
    }

    public static string tutorialFreezeCompanion13
    {
        get { return _properties["tutorial.freeze.companion1_3"]; }
    }

    public static string tutorialFreezeCompanion21
    {
        get { return _properties["tutorial.freeze.companion2_1"]; }
    }

    public static string tutorialFreezeCompanion22
    {
        get { return _properties["tutorial.freeze.companion2_2"]; }
    }

    public static string tutorialFreezeCompanion23
    {
        get { return _properties["tutorial.freeze.companion2_3"]; }
    }

    public static string tutorialFreezeCompanion31
    {
        get { return _properties["tutorial.freeze.companion3_1"]; }
    }

    public static string tutorialFreezeCompanion32
    {
        get { return _properties["tutorial.freeze.companion3_2"]; }
    }

    public static string tutorialFreezeCompanion33
    {
        get { return _properties["tutorial.freeze.companion3_3"]; }
    }

    public static string tutorialFreezeCompanion41
    {
        get { return _properties["tutorial.freeze.companion4_1"]; }
    }

    public static string tutorialFreezeCompanion42
    {
        get { return _properties["tutorial.freeze.companion4_2"]; }
    }

    public static string tutorialFreezeCompanion43
    {
        get { return _properties["tutorial.freeze.companion4_3"]; }
    }

    public static string tutorialFreezeCompanion51
    {
        get { return _properties["tutorial.freeze.companion5_1"]; }
    }

    public static string tutorialFreezeCompanion52
    {
        get { return _properties["tutorial.freeze.companion5_2"]; }
    }

    public static string tutorialFreezeCompanion53
    {
        get { return _properties["tutorial.freeze.companion5_3"]; }
    }

    public static string tutorialFreezeCompanion61
    {
        get { return _properties["tutorial.freeze.companion6_1"]; }
    }

    public static string tutorialFreezeCompanion71
    {
        get { return _properties["tutorial.freeze.companion7_1"]; }
    }

    /// <summary>
    /// The balloon tutorial stores its title, text and item as separate named keys rather than
    /// numbered steps.
    /// </summary>
    public static string tutorialBalloonTitle
    {
        get { return _properties["tutorial.balloon.title"]; }
    }

    public static string tutorialBalloonText
    {
        get { return _properties["tutorial.balloon.text"]; }
    }

    public static string tutorialBalloonItem
    {
        get { return _properties["tutorial.balloon.item"]; }
    }

    public static string companionsliderModifierRemove
    {
        get { return _properties["companionslider.modifier.remove"]; }
    }

    /// <summary>
    /// The two invite texts are indexed 0 and 1.
    /// </summary>
    public static string socialInvite0
    {
        get { return _properties["social.invite.0"]; }
    }

    public static string socialInvite1
    {
        get { return _properties["social.invite.1"]; }
    }

    /// <summary>
    /// colorblob dialog 1 sits here, apart from dialog 0 near the other tutorials, but both belong
    /// to one sequence keyed tutorial.colorblob.dialog.n.
    /// </summary>
    public static string tutorialColorblobDialog1
    {
        get { return _properties["tutorial.colorblob.dialog.1"]; }
    }

    public static string tutorialColorblobTricklingDialog0
    {
        get { return _properties["tutorial.colorblob.trickling.dialog.0"]; }
    }

    /// <summary>
    /// Item names are numbered from 1, not 0: seven habitat items keyed item.habitat.1 to .7.
    /// </summary>
    public static string itemHabitat1
    {
        get { return _properties["item.habitat.1"]; }
    }

    public static string itemHabitat2
    {
        get { return _properties["item.habitat.2"]; }
    }

    public static string itemHabitat3
    {
        get { return _properties["item.habitat.3"]; }
    }

    public static string itemHabitat4
    {
        get { return _properties["item.habitat.4"]; }
    }

    public static string itemHabitat5
    {
        get { return _properties["item.habitat.5"]; }
    }

    public static string itemHabitat6
    {
        get { return _properties["item.habitat.6"]; }
    }

    public static string itemHabitat7
    {
        get { return _properties["item.habitat.7"]; }
    }

    /// <summary>
    /// One exit item and two resource items, also numbered from 1.
    /// </summary>
    public static string itemExit1
    {
        get { return _properties["item.exit.1"]; }
    }

    public static string itemResource1
    {
        get { return _properties["item.resource.1"]; }
    }

    public static string itemResource2
    {
        get { return _properties["item.resource.2"]; }
    }

    public static string tutorialRewardGeneric
    {
        get { return _properties["tutorial.reward.generic"]; }
    }

    public static string tutorialHabitatUpgrade1
    {
        get { return _properties["tutorial.habitat.upgrade.1"]; }
    }

    public static string tutorialHabitatUpgrade2
    {
        get { return _properties["tutorial.habitat.upgrade.2"]; }
    }

    public static string tutorialHabitatUpgrade3
    {
        get { return _properties["tutorial.habitat.upgrade.3"]; }
    }

    /// <summary>
    /// Each habitat upgrade step 1 to 3 has an alternative text under .alt. The caller picks
    /// between the plain and Alt property of the same number.
    /// </summary>
    public static string tutorialHabitatUpgradeAlt1
    {
        get { return _properties["tutorial.habitat.upgrade.alt.1"]; }
    }

    public static string tutorialHabitatUpgradeAlt2
    {
        get { return _properties["tutorial.habitat.upgrade.alt.2"]; }
    }

    public static string tutorialHabitatUpgradeAlt3
    {
        get { return _properties["tutorial.habitat.upgrade.alt.3"]; }
    }

    /// <summary>
    /// Daily wheel tutorial steps are numbered from 1.
    /// </summary>
    public static string tutorialDailywheel1
    {
        get { return _properties["tutorial.dailywheel.1"]; }
    }

    public static string tutorialDailywheel2
    {
        get { return _properties["tutorial.dailywheel.2"]; }
    }

    public static string commonFree
    {
        get { return _properties["common.free"]; }
    }

    public static string testTitle
    {
        get { return _properties["test.title"]; }
    }

    public static string testBody
    {
        get { return _properties["test.body"]; }
    }

    public static string generalDailywheelUnavailable
    {
        get { return _properties["general.dailywheel.unavailable"]; }
    }

    // End Generated Methods

    public static bool isInitialized { get { return _loader != null; } }

    /// <summary>
    /// Reports the language last passed to SetLanguage, or English before any call. It is updated
    /// before the load, so it reflects the request even when the loader's text is empty and the old
    /// table stays.
    /// </summary>
    public static SystemLanguage language
    {
        get { return _language; }
    }

    /// <summary>
    /// Must run before any text is read and before SetLanguage, since both depend on the loader.
    /// Calling it again swaps the loader and reloads the current language but does not raise
    /// LanguageChanged, so listeners are not told.
    /// </summary>
    public static void Init(ILocalizationLoader loader)
    {
        // Stored first because LoadProperties reads _loader. Passing null here makes that call
        // throw NullReferenceException and leaves isInitialized false.
        _loader = loader;
        // Loads the table for _language. SetLanguage(French) before Init records French and then
        // throws for lack of a loader, so a following Init loads French rather than English.
        LoadProperties();
    }

    /// <summary>
    /// Switches the whole catalogue in three ordered steps: record the language, reload the table,
    /// notify listeners.
    /// </summary>
    public static void SetLanguage(SystemLanguage language)
    {
        // Recorded before loading because LoadProperties takes the language from the language
        // property, which reads this field.
        _language = language;
        // Replaces the table if the loader returns usable text. Otherwise the earlier table stays,
        // and the properties keep returning its strings.
        LoadProperties();
        // Raised after the reload, so handlers reading properties see the new language's text. It
        // runs even when the load kept the old table or the language is unchanged; for example,
        // calling SetLanguage(English) twice notifies twice.
        _didSetLanguage();
    }

    /// <summary>
    /// Asks the current table whether a key is present, so a caller can choose between a generated
    /// property and a fallback. Unlike GetContent it does not catch, so before the first successful
    /// load it throws NullReferenceException.
    /// </summary>
    public static bool HasContent(string key)
    {
        return _properties.HasKey(key);
    }

    /// <summary>
    /// Looks up a key given as a string, for keys built at run time. Returns the table's text, or
    /// the key itself when the lookup throws for any reason.
    /// </summary>
    public static string GetContent(string key)
    {
        string content;

        // The catch covers a null table as well as any exception the indexer raises. This method
        // therefore works even before Init; for example, it returns "shop.title" for the key
        // shop.title.
        try
        {
            content = _properties[key];
        }
        catch (Exception)
        {
            // in this case localization is not loaded properly. 
            // To not annoy the user with weird error, we just display the key.
            content = key;
        }

        return content;
    }

    /// <summary>
    /// Looks up the key and then replaces every {name} token from the dictionary. Tokens missing
    /// from the dictionary stay in the result as written, and dictionary entries missing from the
    /// text change nothing. A null dictionary throws in the loop.
    /// </summary>
    public static string GetContent(string key, Dictionary<string, string> dict)
    {
        // Goes through the catching overload, so a failed lookup yields the key. A key without
        // braces, such as shop.extra, then comes back unchanged from the replacements.
        string msg = Localization.GetContent(key);

        // Each pass replaces all occurrences, matching ordinally and case-sensitively, so {Amount}
        // is not matched by an amount entry. Passes run in the dictionary's enumeration order,
        // each on the output of the previous pass.
        foreach (var kvp in dict)
            msg = msg.Replace("{" + kvp.Key + "}", kvp.Value);

        return msg;
    }

    /// <summary>
    /// Returns the keys of the table current at the time of the call; after SetLanguage loads a new
    /// table, call again to get its keys. Throws NullReferenceException before the first successful
    /// load.
    /// </summary>
    public static string[] GetTextKeys()
    {
        return _properties.keys;
    }

    /// <summary>
    /// Called by Init and SetLanguage. It is also public, so the current language can be reloaded
    /// from the loader without raising LanguageChanged.
    /// </summary>
    public static void LoadProperties()
    {
		// Asks the loader for the current language's text, identified by the code the extension
		// method on SystemLanguage produces for it.
		string localisationContent = _loader.LoadLocalizationProperites(language.ToCrowdinCode());

		// Text that the IsNullOrEmpty extension rejects does not replace the table. The previous
		// table, or null on the first load, stays in place.
		if(!localisationContent.IsNullOrEmpty()) {
			// Builds a fresh table from the text rather than updating the old one, so nothing from
			// the previous language remains. A key present only in the old language's text stops
			// resolving after the switch.
			_properties = new Properties(localisationContent);
		}
    }

}
