/// <summary>
/// Mission change kinds: none, added, or fulfilled.
/// </summary>
public enum MissionChangedState
{
    None,
    Added,
    Fulfilled
}
