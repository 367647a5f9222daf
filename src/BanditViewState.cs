public enum BanditViewState
{
    Idle = 1,   // Bandit is visible on idle (default) state.
    Hidden = 2, // Bandit is invisible on current state.
    Caged = 3,  // Bandit is caged and visible on cage.
    Stun = 4    // Bandit is on Stun state and will be able to attack on X turn.
}
