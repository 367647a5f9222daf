/// <summary>
/// Store connection status, from uninitialized to connected or failed.
/// </summary>
public enum PaymentServiceState
{
    Uninitialized,
    Connecting,
    Connected,
    ConnectionFailed
}
