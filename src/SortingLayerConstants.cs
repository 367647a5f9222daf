/// <summary>
/// Holds Unity sorting layer names as string constants, so render code can refer to layers without
/// typing literals. Each value has to match a sorting layer defined in the project settings for the
/// name to resolve to that layer. The UI_MINUS and UI_PLUS names stand for values that contain a
/// literal minus or plus sign, such as "UI-3" and "UI+1".
/// </summary>
public static class SortingLayerConstants
{
	public const string Background = "Background";

	public const string GameboardTileBackground = "GameboardTileBackground";

	public const string Default = "Default";

	public const string OilPuddle = "OilPuddle";

	public const string Piece = "Piece";

	public const string OilCover = "OilCover";

	public const string Itemlover = "Itemlover";

	public const string Bringdown = "Bringdown";

	public const string CompanionGem = "CompanionGem";

	public const string ParticleEffects = "ParticleEffects";

	public const string SuperGems = "SuperGems";

	public const string CompanionAnimation = "CompanionAnimation";

	public const string Foreground = "Foreground";

	public const string UI_MINUS_3 = "UI-3";

	public const string UI_MINUS_2 = "UI-2";

	public const string UI_MINUS_1 = "UI-1";

	public const string UI = "UI";

	public const string UI_PLUS_1 = "UI+1";

	public const string UI_PLUS_2 = "UI+2";

	public const string UI_PLUS_3 = "UI+3";
}
