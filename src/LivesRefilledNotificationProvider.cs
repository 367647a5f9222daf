/*
 * Builds at most one local notification announcing that the player's lives are full again, and
 * only while lives are below the maximum. It reads the player state from the meta pool's
 * player-state service and the per-life refill duration from MetaGameConfig. It picks one of three
 * localized title/body pairs at random and sets the delay to when the last missing life should
 * refill.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class LivesRefilledNotificationProvider : ILocalNotificationProvider
{
	readonly Entitas.Pool _metaPool;
	readonly MetaGameConfig _metaGameConfig;

	public LivesRefilledNotificationProvider(Entitas.Pool metaPool, MetaGameConfig metaGameConfig)
	{
		_metaPool = metaPool;
		_metaGameConfig = metaGameConfig;
	}

	public LocalNotificationData[] GetLocalNotificationData()
	{
		var res = new List<LocalNotificationData>();
		var hasPlayerState = _metaPool.hasPlayerStateService;
		// If the pool has no player-state service, an empty array is returned.
		if (hasPlayerState)
		{
			var playerState = _metaPool.playerStateService.instance.GetPlayerState();
			var config = _metaGameConfig;
			if (playerState.lives < playerState.maxLives)
			{
				var random = GameRandom.view.RandomInt(0, 3);
				string title;
				string body;
				switch (random)
				{
					case 0:
						title = Localization.notificationLivesRefilled0Title;
						body = Localization.notificationLivesRefilled0Body;
						break;
					case 1:
						title = Localization.notificationLivesRefilled1Title;
						body = Localization.notificationLivesRefilled1Body;
						break;
					default:
						title = Localization.notificationLivesRefilled2Title;
						body = Localization.notificationLivesRefilled2Body;
						break;
				}
				// The delay is the seconds left until the next refill plus one full refill period
				// for each further missing life. For example, with 2 of 5 lives, the next refill
				// in 100 s and live_refill_time 1800, it is 100 + (5-2-1)*1800 = 3700 s.
				var triggerTime = (int)(playerState.nextLiveRefillTime - TimeService.UtcNow).TotalSeconds + (playerState.maxLives - playerState.lives - 1) * (int)config.live_refill_time;
				// Clamped up to MIN_TIMER_LENGTH_IN_SECONDS (300), so a refill time already past
				// still gives a 300 s delay rather than zero or a negative value.
				var data = new LocalNotificationData(title, body, Mathf.Max(NotificationService.MIN_TIMER_LENGTH_IN_SECONDS, triggerTime));
				res.Add(data);
			}
		}

		return res.ToArray();
	}
}
