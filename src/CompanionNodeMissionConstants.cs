/// <summary>
/// Exposes one compile-time string constant, "companion", for other code to share.
/// </summary>
public static class CompanionNodeMissionConstants
{
    public const string COMPANION = "companion";
}
