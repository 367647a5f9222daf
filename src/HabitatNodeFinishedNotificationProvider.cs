/*
 * Builds one notification for each habitat node whose timer is running and ends in the future.
 * Nodes at upgrade level 0 or below get a repaired text and higher levels an upgraded text. Each
 * picks one of three random variants, fills in names derived from the number in the node key, and
 * is delayed until completion, at least 300 seconds. Without a player state service, the result is
 * empty.
 */
using Entitas;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class HabitatNodeFinishedNotificationProvider : ILocalNotificationProvider
{
    readonly Pool _metaPool;

    public HabitatNodeFinishedNotificationProvider(Pool metaPool)
    {
        _metaPool = metaPool;
    }

    public LocalNotificationData[] GetLocalNotificationData()
    {
        var data = new List<LocalNotificationData>();
        if (_metaPool.hasPlayerStateService)
        {
            PlayerState playerState = _metaPool.playerStateService.instance.GetPlayerState();
            foreach (var runningTimerKV in playerState.habitatNodeStates
                .Where(kv => kv.Value.current == TimerNodeState.States.TimerRunning && kv.Value.completeTime > TimeService.UtcNow))
            {
                // Level 0 or below is treated as a repair and any positive level as an upgrade.
                // For example, level 2 gives an upgraded text.
                if (runningTimerKV.Value.upgradeLevel <= 0)
                {
                    var timerData = CreateHabitatNodeRepairedNotificationData(runningTimerKV);
                    data.Add(timerData);
                }
                else
                {
                    var timerData = CreateHabitatNodeUpgradedNotificationData(runningTimerKV);
                    data.Add(timerData);
                }
            }
        }
        return data.ToArray();
    }

    static LocalNotificationData CreateHabitatNodeRepairedNotificationData(KeyValuePair<string, HabitatNodeState> runningTimerKV)
    {
        // Only the name needed by the chosen variant is looked up, so each notification parses the
        // key once.
        var dummyId = GameRandom.view.RandomInt(0, 3);
        string title, body;
        switch (dummyId)
        {
            case 0:
                title = Localization.NotificationHabitatnodeRepaired0TitleWithCompanionName(GetCompanionName(runningTimerKV));
                body = Localization.notificationHabitatnodeRepaired0Body;
                break;
            case 1:
                title = Localization.NotificationHabitatnodeRepaired1TitleWithCompanionFamily(GetCompanionFamilyName(runningTimerKV));
                body = Localization.notificationHabitatnodeRepaired1Body;
                break;
            // Values other than 0 or 1 land here and take the habitat name instead of a companion
            // name.
            default:
                var habitatCodename = GetHabitatName(runningTimerKV);
                title = Localization.notificationHabitatnodeRepaired2Title;
                body = Localization.NotificationHabitatnodeRepaired2BodyWithHabitatName(habitatCodename);
                break;
        }
        // The time left is truncated to whole seconds, then raised to at least 300: a node
        // finishing in 45 seconds is scheduled at 300.
        var seconds = (int)(runningTimerKV.Value.completeTime - TimeService.UtcNow).TotalSeconds;
        var localNotificationData = new LocalNotificationData(title, body, Mathf.Max(300, seconds));
        return localNotificationData;
    }

    /// <summary>
    /// Variants 0 and 1 both put the habitat name in the title; the default variant uses no name,
    /// so its key is never parsed.
    /// </summary>
    static LocalNotificationData CreateHabitatNodeUpgradedNotificationData(KeyValuePair<string, HabitatNodeState> runningTimerKV)
    {
        var dummyId = GameRandom.view.RandomInt(0, 3);
        string title, body;
        switch (dummyId)
        {
            case 0:
                title = Localization.NotificationHabitatnodeUpgraded0TitleWithHabitatName(GetHabitatName(runningTimerKV));
                body = Localization.notificationHabitatnodeUpgraded0Body;
                break;
            case 1:
                title = Localization.NotificationHabitatnodeUpgraded1TitleWithHabitatName(GetHabitatName(runningTimerKV));
                body = Localization.notificationHabitatnodeUpgraded1Body;
                break;
            default:
                title = Localization.notificationHabitatnodeUpgraded2Title;
                body = Localization.notificationHabitatnodeUpgraded2Body;
                break;
        }
        var seconds = (int)(runningTimerKV.Value.completeTime - TimeService.UtcNow).TotalSeconds;
        // Same 300-second minimum as the repaired case.
        var localNotificationData = new LocalNotificationData(title, body, Mathf.Max(300, seconds));
        return localNotificationData;
    }

    static string GetCompanionName(KeyValuePair<string, HabitatNodeState> runningTimerKV)
    {
        // Reads the digits after an h anywhere in the key; for example, h4 gives 4.
        var matches = Regex.Match(runningTimerKV.Key, "h(?<family>[0-9]*)");
        // Key numbers start at 1 and CompanionFamily values at 0, so h4 maps to enum value 3. A
        // key without digits leaves the group empty, and int.Parse throws.
        CompanionFamily companionFamily = (CompanionFamily)(int.Parse(matches.Groups["family"].Value) - 1);
        // Uses the first companion that the family lists.
        return CompanionTypeExtensions.GetCompanions(companionFamily).FirstOrDefault().GetLocalizedName();
    }

    static string GetCompanionFamilyName(KeyValuePair<string, HabitatNodeState> runningTimerKV)
    {
        var matches = Regex.Match(runningTimerKV.Key, "h(?<family>[0-9]*)");
        CompanionFamily companionFamily = (CompanionFamily)(int.Parse(matches.Groups["family"].Value) - 1);
        // The family name comes from the family's own text key, so only the number taken from the
        // node key matters.
        return Localization.GetContent(companionFamily.GetNameTextkey());
    }

    static string GetHabitatName(KeyValuePair<string, HabitatNodeState> runningTimerKV)
    {
        var matches = Regex.Match(runningTimerKV.Key, "h(?<family>[0-9]*)");
        // Builds the text key habitat.name.habitat followed by the same number, so h4 gives
        // habitat.name.habitat4. No int.Parse happens here, so a key without digits does not throw
        // and produces habitat.name.habitat.
        return Localization.GetContent("habitat.name." + string.Format("habitat{0}", matches.Groups["family"]));
    }
}
