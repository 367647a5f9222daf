/*
 * Builds one notification for each bridge node whose timer is running and ends in the future,
 * reading the player state from the meta pool. Each notification gets one of three randomly chosen
 * text variants and a delay until completion of at least 300 seconds. Without a player state
 * service, the result is an empty array.
 */
using Entitas;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BridgeNodeFinishedNotificationProvider : ILocalNotificationProvider
{
    readonly Pool _metaPool;

    public BridgeNodeFinishedNotificationProvider(Pool metaPool)
    {
        _metaPool = metaPool;
    }

    public LocalNotificationData[] GetLocalNotificationData()
    {
        var data = new List<LocalNotificationData>();
        if (_metaPool.hasPlayerStateService)
        {
            PlayerState playerState = _metaPool.playerStateService.instance.GetPlayerState();
            foreach (var runningTimer in playerState.bridgeNodeStates.Values
                .Where(s => s.current == TimerNodeState.States.TimerRunning && s.completeTime > TimeService.UtcNow))
            {
                var timerData = CreateLocalNotificationData(runningTimer);
                data.Add(timerData);
            }
        }
        return data.ToArray();
    }

    static LocalNotificationData CreateLocalNotificationData(TimerNodeState runningTimer)
    {
        // Any value other than 0 or 1 falls to the default case and uses variant 2.
        var dummyId = GameRandom.view.RandomInt(0, 3);
        string title, body;
        switch (dummyId)
        {
            case 0:
                title = Localization.notificationBridgenodeFinished0Title;
                body = Localization.notificationBridgenodeFinished0Body;
                break;
            case 1:
                title = Localization.notificationBridgenodeFinished1Title;
                body = Localization.notificationBridgenodeFinished1Body;
                break;
            default:
                title = Localization.notificationBridgenodeFinished2Title;
                body = Localization.notificationBridgenodeFinished2Body;
                break;
        }
        // The (int) cast drops fractions of a second from the time left.
        var seconds = (int)(runningTimer.completeTime - TimeService.UtcNow).TotalSeconds;
        // Never shorter than 300 seconds. For example, a timer ending in 90 seconds is scheduled
        // at 300, and one ending in 3600 is scheduled at 3600.
        var localNotificationData = new LocalNotificationData(title, body, Mathf.Max(300, seconds));
        return localNotificationData;
    }
}
