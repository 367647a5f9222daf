/*
 * Acts as the static entry point for local notifications. Init creates the Android service,
 * registers seven notification providers with it and then cancels any pending notifications.
 * ScheduleLocalNotifications and CancelLocalNotifications forward to that service and do nothing
 * before Init has run. Cancelling also resets LocalNotificationDummies.triggeredSet. The helper
 * MonoBehaviour keeps its object alive across scene loads.
 */
using UnityEngine;

public class LocalNotificationServiceHelperBehaviour : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(this);
	}
}

public static class NotificationService {
	public const float CANCEL_WAITING_TIME = 3f;
	/// <summary>
	/// This is the floor that LivesRefilledNotificationProvider applies to its computed delay.
	/// </summary>
	public const int MIN_TIMER_LENGTH_IN_SECONDS = 300;           // 5 minutes

	private static ILocalNotificationService _localNotificationService;

	public static void Init()
	{
		_localNotificationService = new AndroidLocalNotificationService();

		if (_localNotificationService != null)
		{
			var metaPool = Pools.meta;
			var metaGameConfig = ConfigService.GetConfig<MetaGameConfig>();
			// Each provider is built once here and keeps the pool and config references it was
			// given for later scheduling calls.
			_localNotificationService.RegisterLocalNotificationProvider(new LivesRefilledNotificationProvider(metaPool, metaGameConfig));
			_localNotificationService.RegisterLocalNotificationProvider(new BridgeNodeFinishedNotificationProvider(metaPool));
			_localNotificationService.RegisterLocalNotificationProvider(new CompanionNodeFinishedNotificationProvider(metaPool));
			_localNotificationService.RegisterLocalNotificationProvider(new HabitatNodeFinishedNotificationProvider(metaPool));
			_localNotificationService.RegisterLocalNotificationProvider(new LivesUnusedNotificationProvider(metaPool));
			_localNotificationService.RegisterLocalNotificationProvider(new RetentionNotificationProvider());
			_localNotificationService.RegisterLocalNotificationProvider(new DummyNotificationProvider());
		}

		// Clears notifications left from an earlier run as soon as the service is set up.
		CancelLocalNotifications();
	}

	public static void ScheduleLocalNotifications()
	{
		if (_localNotificationService != null)
			_localNotificationService.ScheduleNotifications();
	}

	public static void CancelLocalNotifications()
	{
		if (_localNotificationService != null)
			_localNotificationService.CancelNotifications();

		// Runs even without a service, so the dummy set is reset on every cancel.
		LocalNotificationDummies.triggeredSet = null;
	}
}
