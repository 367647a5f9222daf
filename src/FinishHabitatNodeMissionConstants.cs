/// <summary>
/// Key strings for finish-habitat-node mission data: upgrade level, companion family and habitat
/// id.
/// </summary>
public static class FinishHabitatNodeMissionConstants
{
    public const string UPGRADE_LEVEL = "upgrade_level";
    public const string COMPANION_FAMILY = "companion_family";
    public const string HABITAT_ID = "habitatId";
}
