/// <summary>
/// Source of local notification data for the notification service.
/// </summary>
public interface ILocalNotificationProvider
{
	LocalNotificationData[] GetLocalNotificationData();
}
