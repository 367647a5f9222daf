/// <summary>
/// Registers notification providers and schedules or cancels local notifications.
/// </summary>
public interface ILocalNotificationService
{
    void RegisterLocalNotificationProvider(ILocalNotificationProvider provider);
    void ScheduleNotifications();
    void CancelNotifications();
}
