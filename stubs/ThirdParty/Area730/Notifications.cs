// Stand-in for Area730's Android local notifications (Area730.Notifications): a builder for one
// notification and the schedule, kept in memory. There is no device here, so none is ever shown.
using System;
using System.Collections.Generic;

namespace Area730.Notifications
{
	public class Notification
	{
		public int id;
		public string title;
		public string body;
		public TimeSpan delay;
		public bool autoCancel;
		public string ticker;
		public int defaults;
		public string smallIcon;
		public string largeIcon;
		public string sound;
		public string group;

		internal Notification Copy() { return (Notification)MemberwiseClone(); }
	}

	public class NotificationBuilder
	{
		readonly Notification _notification;

		public NotificationBuilder(int id, string title, string body)
		{
			_notification = new Notification { id = id, title = title, body = body };
		}

		public NotificationBuilder setDelay(TimeSpan delay) { _notification.delay = delay; return this; }
		public NotificationBuilder setAutoCancel(bool autoCancel) { _notification.autoCancel = autoCancel; return this; }
		public NotificationBuilder setTicker(string ticker) { _notification.ticker = ticker; return this; }
		public NotificationBuilder setDefaults(int defaults) { _notification.defaults = defaults; return this; }
		public NotificationBuilder setSmallIcon(string icon) { _notification.smallIcon = icon; return this; }
		public NotificationBuilder setLargeIcon(string icon) { _notification.largeIcon = icon; return this; }
		public NotificationBuilder setSound(string sound) { _notification.sound = sound; return this; }
		public NotificationBuilder setGroup(string group) { _notification.group = group; return this; }

		// A copy, so later setter calls do not change a notification already scheduled.
		public Notification build() { return _notification.Copy(); }
	}

	public static class AndroidNotifications
	{
		// Pending notifications by id: scheduling an id again replaces the earlier one, as on Android.
		static readonly Dictionary<int, Notification> _scheduled = new Dictionary<int, Notification>();

		// What the device's schedule holds, as its notification settings would show it.
		public static IReadOnlyDictionary<int, Notification> scheduled { get { return _scheduled; } }

		public static void scheduleNotification(Notification notification)
		{
			_scheduled[notification.id] = notification;
			NLog.Log.Debug("Notification " + notification.id + " scheduled in " + notification.delay + ": " + notification.title);
		}

		public static void cancelAll()
		{
			NLog.Log.Debug("Notifications cancelled: " + _scheduled.Count);
			_scheduled.Clear();
		}

		// Clears the shown notifications from the tray; none is ever shown here.
		public static void clearAll()
		{
			NLog.Log.Debug("Shown notifications cleared");
		}
	}
}
