/*
 * Static front for the Helpshift SDK. Init installs it and creates the bridge object, whose count
 * updates are copied into the meta pool. Each screen opener first refreshes the user id and the
 * metadata tags. Until Init has run, GetNotificationCount reports zero.
 */
using Helpshift;
using Alsanor.Services;
using System.Collections.Generic;
using UnityEngine;
using static Alsanor.Services.SBS;
using NLog;

public class HelpshiftService
{
    const string UNITY_BRIDGE_GAMEOBJECT_NAME = "HelpshiftUnityBridge";
    /// <summary>
    /// Added only for rating feedback, so those conversations can be told apart from ordinary ones.
    /// </summary>
    const string FEEDBACK_FILTER_TAG = "feedback_filter_puzzlepaws";

    static HelpShiftUnityBridge _unityBridge;

    public static void Init()
    {
        HelpshiftSdk.getInstance().install();
        HelpshiftSdk.getInstance().registerForPush("YOUR_PUSH_SENDER_ID");
        var bridgeGameObject = new GameObject(UNITY_BRIDGE_GAMEOBJECT_NAME);
        _unityBridge = bridgeGameObject.AddComponent<HelpShiftUnityBridge>();
        // Every count the bridge receives is forwarded to HandleNotificationCountRecieved.
        _unityBridge.onNotificationCountRecieved += HandleNotificationCountRecieved;
    }

    public static void ShowFAQ()
    {
        UpdateMetaData ();
        HelpshiftSdk.getInstance ().showFAQs ();
    }
    /// <summary>
    /// Opens the same conversation screen as ShowConversation, but the metadata also carries the
    /// feedback filter tag.
    /// </summary>
    public static void ShowRatingFeedback()
    {
        UpdateMetaData (true);
        HelpshiftSdk.getInstance ().showConversation ();
    }

    public static int GetNotificationCount()
    {
        // Returns 0 before Init has created the bridge.
        return _unityBridge == null ? 0 : _unityBridge.notificationCount;
    }

    public static void ShowConversation()
    {
        UpdateMetaData();
        HelpshiftSdk.getInstance().showConversation();
    }

    /// <summary>
    /// Sets the user id from the current user context and sends metadata. The tags always include
    /// android, add the feedback filter tag for rating feedback, and add paid, vip and a Spend
    /// entry when player state exists and shows any spend.
    /// </summary>
    static void UpdateMetaData(bool isRatingFeedback = false)
    {
        HelpshiftSdk helpshift = HelpshiftSdk.getInstance ();
        helpshift.setUserIdentifier (Authentication.GetUserContext().user_id);

        var metadata = new Dictionary<string, object>();
        var hsTags = new List<string> ();

        hsTags.Add("android");
        if (isRatingFeedback)
        {
            hsTags.Add(FEEDBACK_FILTER_TAG);
        }

        // With no player state service, or with zero cents spent, only the android tag and the
        // optional feedback tag are sent.
        if (Pools.meta.hasPlayerStateService)
        {
            PlayerState playerState = Pools.meta.playerStateService.instance.GetPlayerState ();
            if (playerState.USCentsSpent > 0)
            {
                hsTags.Add ("paid");
                float vipThreshold = ConfigService.GetConfig<GeneralConfig> ().dollar_amount_for_vip;
                // Converts cents to dollars. For example, 2499 cents gives 24.99, which earns vip
                // when the configured threshold is 20 or less; reaching the threshold exactly also
                // counts.
                float spentDollar = (playerState.USCentsSpent / 100.0f);
                if (spentDollar >= vipThreshold)
                {
                    hsTags.Add ("vip");
                }
                metadata.Add ("Spend", string.Format ("{0} USD", spentDollar));
            } 
        }

        // Tags go in as an array under the hs-tags key, next to the optional Spend text.
        metadata.Add ("hs-tags", hsTags.ToArray ());

        helpshift.updateMetaData (metadata);
    }

    static void HandleNotificationCountRecieved(int count)
    {
        // Replaces the meta pool's helpshift notification value with the newest count, so a later
        // count overwrites an earlier one.
        Pools.meta.ReplaceHelpshiftNotification(count);
    }

    public static void OnApplicationQuit()
    {
        HelpshiftSdk.getInstance().onApplicationQuit();
    }
}
