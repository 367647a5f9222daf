/// <summary>
/// Logs one notification's delay, title and body just before it is scheduled.
/// </summary>
public static class LocalNotificationHelper
{
    public static void LogNotificationData(LocalNotificationData data)
    {
        NLog.Log.Info(string.Format("Schedule Notification in {0}s. [{1}]({2})", data.timeInSeconds, data.title, data.body));
    }
}
