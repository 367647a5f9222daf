/*
 * Adds a snapshot of the player's saved state to a tracking payload: counters, streaks, last
 * played and won levels, spend, resource counts, unlocked companions and finished bridges, plus
 * the level and economy versions read once from the config. The pool is fixed at construction, and
 * AddParametersTo reads the player state through it on every call, so each payload reflects the
 * state at that moment. The three private helpers each write their own keys and skip them when
 * their source collection is null.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Substance;
using NLog;
using Alsanor.Tracking.Parameters;

public class DefaultTrackingParameters : IParameterProvider
{
    private readonly int _levelVersion;
    private readonly int _economyVersion;
    private readonly Pool _metaPool;

    public DefaultTrackingParameters(Pool metaPool, GeneralConfig generalConfig)
    {
        // A null pool is rejected here because AddParametersTo dereferences it on every call.
        if (metaPool == null)
        {
            throw new Exception("metaPool is null");
        }
        _metaPool = metaPool;
        // The versions are copied once as ints, so later config changes are not seen by this
        // instance.
        _levelVersion = generalConfig.level_version;
        _economyVersion = generalConfig.economy_version;
    }

    public void AddParametersTo(Dictionary<string, object> data)
    {
        // Without the player state service the dictionary is left untouched; keys are written with
        // the indexer, so existing entries with the same names are overwritten.
        if (_metaPool.hasPlayerStateService)
        {
            var playerState = _metaPool.playerStateService.instance.GetPlayerState();
            data["energy"] = playerState.lives;
            data["hacs"] = playerState.hardCurrencySpent;
            data["tfstreak"] = playerState.failStreak;
            data["twstreak"] = playerState.winStreak;
            data["rlvlid"] = playerState.lastPlayedLevelInternal;
            // Level ids are turned into integers by Tracker.LevelIdToInteger, which documents the
            // numbering.
            data["rwldpsd"] = Tracker.LevelIdToInteger(playerState.lastPlayedLevelId);
            data["wldpsd"] = Tracker.LevelIdToInteger(playerState.lastWonLevelId);
            data["rlvlo"] = playerState.lastPlayedObjective.ToString();
            // Cents are divided as a float and sent as a string, e.g. 1999 cents becomes 19.99.
            data["pay_usd_pit"] = ((float)playerState.USCentsSpent / 100.0f).ToString();
            data["lvlv"] = _levelVersion;
            data["ecv"] = _economyVersion;

            AddResources(data, playerState.resources);
            AddUnlockedCompanions(data, playerState.companions);
            AddUnlockedBridges(data, playerState);
        }
    }

    private static void AddUnlockedBridges(Dictionary<string, object> data, PlayerState playerState)
    {
        if (playerState.bridgeNodeStates != null)
        {
            int bridgeCounter = 0;
            foreach (var x in playerState.bridgeNodeStates)
            {
                // Only bridges whose timer reached Finished count; an empty map yields 0.
                if (x.Value.current == TimerNodeState.States.Finished)
                {
                    bridgeCounter++;
                }
            }

            data["bun"] = bridgeCounter;
        }
    }

    private static void AddUnlockedCompanions(Dictionary<string, object> data, CompanionType[] companions)
    {
        if (companions != null)
        {
            // One digit per CompanionType value in the order Enum.GetValues returns, 1 when the
            // player owns it and 0 otherwise, joined by hyphens; with three values and only the
            // second owned the result is 0-1-0. Duplicates in the player array don't change the
            // output, and an empty array gives all zeros.
            var allCompanions = (CompanionType[])Enum.GetValues(typeof(CompanionType));
            var combinedCompanions = string.Empty;
            for (int i = 0; i < allCompanions.Length; i++)
            {
                var isUnlocked = false;
                foreach (var x in companions)
                {
                    if (allCompanions[i] == x)
                    {
                        combinedCompanions += "1";
                        isUnlocked = true;
                        break;
                    }
                }
                if (!isUnlocked)
                {
                    combinedCompanions += "0";
                }
                if (i < allCompanions.Length - 1)
                {
                    combinedCompanions += "-";
                }
            }
            data["cun"] = combinedCompanions;
        }
    }

    private static void AddResources(Dictionary<string, object> data, Dictionary<ResourceType, int> resources)
    {
        if (resources != null)
        {
            // GetValueOrDefault gives 0 for any resource type missing from the dictionary.
            data["hac"] = resources.GetValueOrDefault(ResourceType.Currency);
            data["mit"] = resources.GetValueOrDefault(ResourceType.ItemM);
            data["r1"] = resources.GetValueOrDefault(ResourceType.Resource1);
            data["r2"] = resources.GetValueOrDefault(ResourceType.Resource2);
            // Seven counts joined by hyphens in ItemC1 to ItemC7 order, e.g. 0-2-0-0-1-0-0; hit
            // below follows the same layout for ItemH1 to ItemH7.
            var cit = string.Format("{0}-{1}-{2}-{3}-{4}-{5}-{6}",
                                       resources.GetValueOrDefault(ResourceType.ItemC1),
                                       resources.GetValueOrDefault(ResourceType.ItemC2),
                                       resources.GetValueOrDefault(ResourceType.ItemC3),
                                       resources.GetValueOrDefault(ResourceType.ItemC4),
                                       resources.GetValueOrDefault(ResourceType.ItemC5),
                                       resources.GetValueOrDefault(ResourceType.ItemC6),
                                       resources.GetValueOrDefault(ResourceType.ItemC7));
            data["cit"] = cit;
            var hit = string.Format("{0}-{1}-{2}-{3}-{4}-{5}-{6}",
                                       resources.GetValueOrDefault(ResourceType.ItemH1),
                                       resources.GetValueOrDefault(ResourceType.ItemH2),
                                       resources.GetValueOrDefault(ResourceType.ItemH3),
                                       resources.GetValueOrDefault(ResourceType.ItemH4),
                                       resources.GetValueOrDefault(ResourceType.ItemH5),
                                       resources.GetValueOrDefault(ResourceType.ItemH6),
                                       resources.GetValueOrDefault(ResourceType.ItemH7));
            data["hit"] = hit;
        }
    }

}
