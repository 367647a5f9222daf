/// <summary>
/// Score multiplier of 2.5 for the last hurrah.
/// </summary>
public static class ScoreMultiplierConstants
{
    public const float LAST_HURRAH_MULTIPLIER = 2.5f;
}
