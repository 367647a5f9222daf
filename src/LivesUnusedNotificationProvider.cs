/*
 * Produces one reminder notification when the player's lives are at or above the maximum, and an
 * empty array otherwise or when the meta pool has no player-state service. The title and body come
 * from one of three localized variants chosen at random. The notification fires a fixed hour after
 * scheduling.
 */
using System.Collections.Generic;

public class LivesUnusedNotificationProvider:ILocalNotificationProvider
{
    /// <summary>
    /// 60 * 60 = 3600. This is above the 300 s minimum the refill provider clamps to.
    /// </summary>
    const int FULL_LIVES_TRIGGER_TIME = 3600;//1 hour in seconds

    readonly Entitas.Pool _metaPool;

    public LivesUnusedNotificationProvider(Entitas.Pool metaPool)
    {
        _metaPool = metaPool;
    }

    public LocalNotificationData[] GetLocalNotificationData()
    {
        var res = new List<LocalNotificationData>();
        var hasPlayerState = _metaPool.hasPlayerStateService;
        if (hasPlayerState)
        {
            var playerState = _metaPool.playerStateService.instance.GetPlayerState();
            // This is the exact complement of the refill provider's lives < maxLives test, so for
            // one player state only one of the two providers adds a notification.
            if (playerState.lives >= playerState.maxLives)
            {
                var random = GameRandom.view.RandomInt(0,3);
                string title;
                string body;
                // Any value other than 0 or 1 falls to the third variant.
                switch (random)
                {
                    case 0:
                        title = Localization.notificationLivesUnused0Title;
                        body = Localization.notificationLivesUnused0Body;
                        break;
                    case 1:
                        title = Localization.notificationLivesUnused1Title;
                        body = Localization.notificationLivesUnused1Body;
                        break;
                    default:
                        title = Localization.notificationLivesUnused2Title;
                        body = Localization.notificationLivesUnused2Body;
                        break;
                }

                var data = new LocalNotificationData(title, body, FULL_LIVES_TRIGGER_TIME);
                res.Add(data);
            }
        }
        return res.ToArray();
    }
}
