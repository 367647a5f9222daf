/*
 * Builds one notification for each companion node whose timer is running and ends in the future.
 * The node key is turned into a CompanionType to get the companion's localized name and member
 * name, and one of three random text variants is filled with them. The delay is the time left, at
 * least 300 seconds. Without a player state service, the result is empty.
 */
using Entitas;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class CompanionNodeFinishedNotificationProvider : ILocalNotificationProvider
{
    readonly Pool _metaPool;

    public CompanionNodeFinishedNotificationProvider(Pool metaPool)
    {
        _metaPool = metaPool;
    }

    public LocalNotificationData[] GetLocalNotificationData()
    {
        var data = new List<LocalNotificationData>();
        if (_metaPool.hasPlayerStateService)
        {
            PlayerState playerState = _metaPool.playerStateService.instance.GetPlayerState();
            foreach (var runningTimerKV in playerState.companionNodeStates
                .Where(kv => kv.Value.current == TimerNodeState.States.TimerRunning && kv.Value.completeTime > TimeService.UtcNow))
            {
                var timerData = CreateLocalNotificationData(runningTimerKV);
                data.Add(timerData);
            }
        }
        return data.ToArray();
    }

    static LocalNotificationData CreateLocalNotificationData(KeyValuePair<string, TimerNodeState> runningTimerKV)
    {
        // Reads keys shaped like c3_2, with any digits for the family and a member of 1 to 3. The
        // pattern may match anywhere inside the key.
        var matches = Regex.Match(runningTimerKV.Key, "c(?<family>[0-9]*)_(?<member>[1-3])");
        // The groups print their matched text, so c3_2 becomes Companion3_2. If nothing matches,
        // both groups are empty and the string is Companion_.
        var companionTypeString = string.Format("Companion{0}_{1}", matches.Groups["family"], matches.Groups["member"]);
        // Enum.Parse throws when the string is not a CompanionType name, which aborts the whole
        // provider call and not just this node.
        var companionType = (CompanionType) System.Enum.Parse(typeof(CompanionType), companionTypeString);
        string companionCodename = companionType.GetLocalizedName();
        // The member name is looked up for every notification, although only the default variant
        // uses it.
        string companionMemberName = Localization.GetContent(companionType.GetMemberTextkey());
        // Any value other than 0 or 1 uses variant 2, the one that takes both names.
        var dummyId = GameRandom.view.RandomInt(0, 3);
        string title, body;
        switch(dummyId)
        {
            case 0:
                title = Localization.NotificationCompanionnodeFinished0TitleWithCompanionName(companionCodename);
                body = Localization.notificationCompanionnodeFinished0Body;
                break;
            case 1:
                title = Localization.notificationCompanionnodeFinished1Title;
                body = Localization.NotificationCompanionnodeFinished1BodyWithCompanionName(companionCodename);
                break;
            default:
                title = Localization.notificationCompanionnodeFinished2Title;
                body = Localization.NotificationCompanionnodeFinished2BodyWithCompanionNameFamilyMember(companionCodename, companionMemberName);
                break;
        }
        // Same clamp as the other providers: the (int) cast drops fractions, and anything under
        // 300 seconds becomes 300.
        var seconds = (int)(runningTimerKV.Value.completeTime - TimeService.UtcNow).TotalSeconds;
        var localNotificationData = new LocalNotificationData(title, body, Mathf.Max(300, seconds));
        return localNotificationData;
    }
}
