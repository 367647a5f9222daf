/// <summary>
/// Returns the active sample notification set from LocalNotificationDummies, or an empty array when
/// none is set.
/// </summary>
public class DummyNotificationProvider : ILocalNotificationProvider
{
    public LocalNotificationData[] GetLocalNotificationData()
    {
        if (LocalNotificationDummies.triggeredSet != null)
        {
            return LocalNotificationDummies.triggeredSet;
        }
        return new LocalNotificationData[0];
    }
}
