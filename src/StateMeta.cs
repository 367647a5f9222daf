/// <summary>
/// Holds the shared integer constant REITERATION_START_STATE.
/// </summary>
public class StateMeta
{
    public const int REITERATION_START_STATE = 1;
}
