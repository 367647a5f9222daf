/// <summary>
/// Holds asset bundle names as string constants, each value matching its identifier.
/// </summary>
public class AssetBundleNames
{

	public const string common = "common";
	public const string companioncollection = "companioncollection";
	public const string coregame = "coregame";
	public const string missions = "missions";
	public const string resourceprefabs = "resourceprefabs";
}
