/// <summary>
/// Host view whose animation is driven by a HostAnimationState.
/// </summary>
public interface IHostController
{
    void SetState(HostAnimationState state);
}
