/*
 * Keeps a count of unread support messages. A coroutine asks the Helpshift SDK for the count every
 * 60 seconds and again on resume, and didReceiveNotificationCount takes the answer as a string,
 * parses it, stores it and passes it to onNotificationCountRecieved.
 */
using System;
using UnityEngine;
using System.Collections;
using Helpshift;


public class HelpShiftUnityBridge : MonoBehaviour
{

    /// <summary>
    /// Starts as a no-op, so invoking it never hits null before a handler is added.
    /// </summary>
    public Action<int> onNotificationCountRecieved = a => { };
    const float UPDATE_INTERVAL = 60.0f;
    public int notificationCount;

    public void Start ()
    {
        StartCoroutine(UpdateRoutine());
        // Kept across scene loads so that the polling and the stored count survive.
        DontDestroyOnLoad(this);
    }

    public void didReceiveNotificationCount(string count)
    {
        // int.Parse throws on a non-numeric string, which leaves the stored count and the
        // listeners untouched.
        notificationCount = int.Parse(count);
        onNotificationCountRecieved(notificationCount);
    }

    IEnumerator UpdateRoutine()
    {
        while (true)
        {
            HelpshiftSdk helpShift = HelpshiftSdk.getInstance();
            helpShift.getNotificationCount(true);
            yield return new WaitForSeconds(UPDATE_INTERVAL);
        }
    }

    void OnApplicationPause (bool isPause)
    {
        // Runs only on resume, not on pause, so the count is refreshed as soon as the app comes
        // back.
        if (!isPause)
        {
            HelpshiftSdk helpShift = HelpshiftSdk.getInstance();
            helpShift.getNotificationCount(true);
        }
    }
}
