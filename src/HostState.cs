/// <summary>
/// Host states: occupied (zero) or swapped while still occupied.
/// </summary>
public enum HostState
{
    Occupied = 0,
    SwappedStillOccupied = 1
}
