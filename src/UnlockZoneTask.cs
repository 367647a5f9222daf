/// <summary>
/// A progress task whose type is always UnlockZone, identified only by its id.
/// </summary>
public class UnlockZoneTask : ProgressTask 
{
    public UnlockZoneTask(string id) : base(id, ProgressTaskType.UnlockZone) { }
}
