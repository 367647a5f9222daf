/// <summary>
/// Returns localization properties as a string for the given language code.
/// </summary>
public interface ILocalizationLoader
{
    string LoadLocalizationProperites(string crowdinCode);
}
