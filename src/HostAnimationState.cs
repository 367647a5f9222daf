public enum HostAnimationState
{
    Idle = 1,           // Idle is for when item lover is walking.
    Occupied = 2,       // Occupied is for marking quote mark.
    OccupiedSwap = 3    // OccupiedSwap is for marking quote mark that will swapping to new pend point.
}
