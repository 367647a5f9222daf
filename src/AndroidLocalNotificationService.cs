/*
 * Schedules and clears Android local notifications built from registered providers.
 * CancelNotifications clears shown notifications at once, then, after 3 seconds on a helper
 * behaviour, cancels all pending ones and sets a flag. ScheduleNotifications stops that delayed
 * cancel and schedules again only when the flag is set. A call within 3 seconds of a cancel
 * therefore leaves the existing schedule untouched.
 */
using Area730.Notifications;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AndroidLocalNotificationService : ILocalNotificationService
{
    LocalNotificationServiceHelperBehaviour _helperBehaviour;
    /// <summary>
    /// False at start, so ScheduleNotifications does nothing until a delayed cancel has completed.
    /// </summary>
    bool _didCancelNotifications;
    List<ILocalNotificationProvider> _localNotificationProviders = new List<ILocalNotificationProvider>();

    public AndroidLocalNotificationService()
    {
        // The helper MonoBehaviour is there so this plain class can run coroutines.
        _helperBehaviour = new GameObject("AndroidLocalNotificationService").AddComponent<LocalNotificationServiceHelperBehaviour>();
    }

    public void RegisterLocalNotificationProvider(ILocalNotificationProvider provider)
    {
        _localNotificationProviders.Add(provider);
    }

    public void ScheduleNotifications()
    {
        // Stopping the coroutines aborts a cancel that is still waiting out its 3 seconds.
        _helperBehaviour.StopAllCoroutines();
        if (_didCancelNotifications)
        {
            ScheduleNotificationsInternal();
        }
    }

    void ScheduleNotificationsInternal()
    {
        NLog.Log.Info("Schedule Notifications Android");
        // Ids restart at 0 on every pass and run across all providers. For example, two providers
        // with 3 and 2 entries use ids 0 to 4.
        var notificationId = 0;
        foreach (var provider in _localNotificationProviders)
        {
            var data = provider.GetLocalNotificationData();
            foreach (var singleData in data)
            {
                LocalNotificationHelper.LogNotificationData(singleData);
                NotificationBuilder builder = new NotificationBuilder(notificationId, singleData.title, singleData.body);
                // The delay counts from the moment of scheduling, taken from timeInSeconds.
                builder.setDelay(TimeSpan.FromSeconds(singleData.timeInSeconds));
                builder.setAutoCancel(true);
                builder.setTicker(singleData.title);
                builder.setDefaults(-1);
                builder.setSmallIcon("paw_icon_notification");
                builder.setLargeIcon("app_icon");
                builder.setSound("notification_sound");
                builder.setGroup("puzzlepaws");

                AndroidNotifications.scheduleNotification(builder.build());
                notificationId++;
            }
        }
        // Cleared so that a second schedule call needs another completed cancel before anything is
        // scheduled again.
        _didCancelNotifications = false;
    }

    public void CancelNotifications()
    {
        AndroidNotifications.clearAll();
        // The full cancel is deferred, so a quick ScheduleNotifications can abort it by stopping
        // this coroutine.
        _helperBehaviour.StartCoroutine(CancelNotificationsRoutine());
    }

    IEnumerator CancelNotificationsRoutine()
    {
        yield return new WaitForSeconds(3f);
        // Does nothing if an earlier cancel already ran and nothing has been scheduled since.
        if (!_didCancelNotifications)
        {
            NLog.Log.Info("Cancel Notifications Android");
            AndroidNotifications.cancelAll();
            AndroidNotifications.clearAll();
            _didCancelNotifications = true;
        }
    }
}
