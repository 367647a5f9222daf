/// <summary>
/// Sets up progress calculation from a world config and the player state.
/// </summary>
public interface IProgressCalculator
{
    void Setup(IWorldConfig config, PlayerState playerState);
}
