/// <summary>
/// What started a game session, with Unknown as the zero default.
/// </summary>
public enum GameSessionSourceEvent
{
    Unknown,
    LevelNodeButton,
    RestartLevel,
    Automatic,
    ShowMeButton,
    PlayButton
}
