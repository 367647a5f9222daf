/*
 * Always returns five re-engagement notifications, one for each fixed delay: 23 h, 71 h, and 7, 14
 * and 30 days, the last three shortened by an hour. Player state plays no part. Each Create method
 * draws a random index and picks the matching localized title/body pair. The first four choose
 * among three variants and the 30-day one among two. The delays are constants in seconds passed
 * straight to LocalNotificationData, without the minimum clamp used elsewhere. Every call re-rolls
 * the variants.
 */
using System.Collections.Generic;

public class RetentionNotificationProvider : ILocalNotificationProvider
{
    /// <summary>
    /// 23 * 3600 = 82800.
    /// </summary>
    const int RETENTIION_23H_TRIGGER_TIME = 82800;//23 hours in seconds
    /// <summary>
    /// 71 * 3600 = 255600.
    /// </summary>
    const int RETENTIION_71H_TRIGGER_TIME = 255600;//71 hours in seconds
    /// <summary>
    /// 7 * 86400 = 604800, minus 3600 gives 601200.
    /// </summary>
    const int RETENTIION_7D_TRIGGER_TIME = 601200;//7 days minus 1 hour in seconds
    /// <summary>
    /// 14 * 86400 = 1209600, minus 3600 gives 1206000.
    /// </summary>
    const int RETENTIION_14D_TRIGGER_TIME = 1206000;//14 days minus 1 hour in seconds
    /// <summary>
    /// 30 * 86400 = 2592000, minus 3600 gives 2588400.
    /// </summary>
    const int RETENTIION_30D_TRIGGER_TIME = 2588400;//30 days minus 1 hour in seconds

    /// <summary>
    /// The provider keeps no state, so repeated calls build new data each time.
    /// </summary>
    public RetentionNotificationProvider()
    {
    }

    public LocalNotificationData[] GetLocalNotificationData()
    {
        // The entries are added in ascending order of delay.
        var res = new List<LocalNotificationData>();

        var retention23hData= CreateRetention23HNotificationData();
        res.Add(retention23hData);

        // The same local holds each later entry in turn. Each one is added to the list before the
        // variable is overwritten, so all five end up in the result.
        retention23hData = CreateRetention71HNotificationData();
        res.Add(retention23hData);

        retention23hData = CreateRetention7DNotificationData();
        res.Add(retention23hData);

        retention23hData = CreateRetention14DNotificationData();
        res.Add(retention23hData);

        retention23hData = CreateRetention30DNotificationData();
        res.Add(retention23hData);

        return res.ToArray();
    }

    static LocalNotificationData CreateRetention23HNotificationData()
    {
        string title;
        string body;
        // Values other than 0 and 1 fall to the third variant. The same pattern repeats in the 71
        // h, 7 d and 14 d methods.
        var random = GameRandom.view.RandomInt(0, 3);
        switch (random)
        {
            case 0:
                title = Localization.notificationRetention23h0Title;
                body = Localization.notificationRetention23h0Body;
                break;
            case 1:
                title = Localization.notificationRetention23h1Title;
                body = Localization.notificationRetention23h1Body;
                break;
            default:
                title = Localization.notificationRetention23h2Title;
                body = Localization.notificationRetention23h2Body;
                break;
        }

        return new LocalNotificationData(title, body, RETENTIION_23H_TRIGGER_TIME);
    }

    static LocalNotificationData CreateRetention71HNotificationData()
    {
        string title;
        string body;
        var random = GameRandom.view.RandomInt(0, 3);
        switch (random)
        {
            case 0:
                title = Localization.notificationRetention71h0Title;
                body = Localization.notificationRetention71h0Body;
                break;
            case 1:
                title = Localization.notificationRetention71h1Title;
                body = Localization.notificationRetention71h1Body;
                break;
            default:
                title = Localization.notificationRetention71h2Title;
                body = Localization.notificationRetention71h2Body;
                break;
        }

        return new LocalNotificationData(title, body, RETENTIION_71H_TRIGGER_TIME);
    }

    static LocalNotificationData CreateRetention7DNotificationData()
    {
        string title;
        string body;
        var random = GameRandom.view.RandomInt(0, 3);
        switch (random)
        {
            case 0:
                title = Localization.notificationRetention7d0Title;
                body = Localization.notificationRetention7d0Body;
                break;
            case 1:
                title = Localization.notificationRetention7d1Title;
                body = Localization.notificationRetention7d1Body;
                break;
            default:
                title = Localization.notificationRetention7d2Title;
                body = Localization.notificationRetention7d2Body;
                break;
        }

        return new LocalNotificationData(title, body, RETENTIION_7D_TRIGGER_TIME);
    }

    static LocalNotificationData CreateRetention14DNotificationData()
    {
        string title;
        string body;
        var random = GameRandom.view.RandomInt(0, 3);
        switch (random)
        {
            case 0:
                title = Localization.notificationRetention14d0Title;
                body = Localization.notificationRetention14d0Body;
                break;
            case 1:
                title = Localization.notificationRetention14d1Title;
                body = Localization.notificationRetention14d1Body;
                break;
            default:
                title = Localization.notificationRetention14d2Title;
                body = Localization.notificationRetention14d2Body;
                break;
        }

        return new LocalNotificationData(title, body, RETENTIION_14D_TRIGGER_TIME);
    }

    static LocalNotificationData CreateRetention30DNotificationData()
    {
        string title;
        string body;
        // The upper bound is 2 here, matching the two 30-day variants. Any value other than 0
        // selects the second.
        var random = GameRandom.view.RandomInt(0, 2);
        switch (random)
        {
            case 0:
                title = Localization.notificationRetention30d0Title;
                body = Localization.notificationRetention30d0Body;
                break;
            default:
                title = Localization.notificationRetention30d1Title;
                body = Localization.notificationRetention30d1Body;
                break;
        }

        return new LocalNotificationData(title, body, RETENTIION_30D_TRIGGER_TIME);
    }
}
