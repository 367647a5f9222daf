/// <summary>
/// Older host interface that can jump on, jump off, or swap.
/// </summary>
public interface IHostControllerOLD
{
    void JumpOn();
    void JumpOff();
    void JumpSwap();
}
