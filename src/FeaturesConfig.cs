/// <summary>
/// Holds two boolean feature switches filled from config.
/// </summary>
public class FeaturesConfig : IConfig
{
    public bool level_replayability;
    public bool world_browser;
}
