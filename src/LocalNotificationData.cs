/// <summary>
/// One notification: its title, its body text and its delay in seconds from scheduling until it
/// fires.
/// </summary>
public class LocalNotificationData
{
    public string title;
    public string body;
    public int timeInSeconds;

    public LocalNotificationData(string title, string body, int timeInSeconds)
    {
        this.title = title;
        this.body = body;
        this.timeInSeconds = timeInSeconds;
    }
}
