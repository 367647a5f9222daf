/// <summary>
/// Holds resource and asset folder paths, helpers that build resource paths under those folders,
/// and format schemes and regular-expression patterns for level, companion and habitat node ids.
/// </summary>
public static class ContentConstants
{
	// content
	public const string UI_SCREEN_PATH = "Generated/UIScreens";
	public const string LOCALIZATION_PATH = "Localization";
	public const string ASSET_SOURCES_PATH = "Assets/AssetSources";
	public const string ASSET_BUNDLE_SOURCES_PATH = "Assets/AssetBundleSources";

	/// <summary>
	/// Joins the folder and the name with a forward slash, so "Main" gives
	/// "Generated/UIScreens/Main".
	/// </summary>
	public static string GetUIScreenResourcePath (string uiScreenName)
	{
		return string.Format ("{0}/{1}", UI_SCREEN_PATH, uiScreenName);
	}

	public static string GetLocalizationResourcePath (string languageCode)
	{
		return string.Format ("{0}/{1}", LOCALIZATION_PATH, languageCode);
	}

	// node id structure (regular expression)
	public const string REGEX_LEVEL_NODE_ID = "w(?<world>[0-9]*)_(?<level>[0-9]*)(?<stage>[a-c]*)";
	/// <summary>
	/// These names match the named groups in the level node id pattern; "w2_5b" yields world 2,
	/// level 5 and stage b.
	/// </summary>
	public const string GROUPNAME_WORLD_INDEX = "world";
	public const string GROUPNAME_LEVEL_INDEX = "level";
	public const string GROUPNAME_STAGE_INDEX = "stage";
	/// <summary>
	/// The schemes take family first, then member. Family 4, member 2 gives Companion4_2, which the
	/// companion name pattern parses back only for members 1 to 3.
	/// </summary>
	public const string COMPANION_NAME_SCHEME = "Companion{0}_{1}";
	public const string COMPANION_NODE_ID_SCHEME = "c{0}_{1}";
	public const string HABITAT_ID_SCHEME = "habitat{0}";
	public const string REGEX_COMPANION_NAME = "Companion(?<family>[0-9]*)_(?<member>[1-3])";
	public const string REGEX_COMPANION_NODE_ID = "c(?<family>[0-9]*)_(?<member>[1-3])";
	public const string REGEX_HABITAT_NODE_ID = "h(?<family>[0-9]*)";
	public const string GROUPNAME_FAMILY_INDEX = "family";
	public const string GROUPNAME_MEMBER_INDEX = "member";
}
