/// <summary>
/// Holds one shared string constant whose value is "companion".
/// </summary>
public static class UnlockHabitatNodeMissionConstants {
	public const string COMPANION = "companion";
}
