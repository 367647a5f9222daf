/// <summary>
/// Game session states: uninitialized as the zero default, open, and closed.
/// </summary>
public enum GameSessionState
{
    Uninitialized,
    Open,
    Close
}
