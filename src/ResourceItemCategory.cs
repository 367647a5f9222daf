/// <summary>
/// Item categories for habitats, companions and world exits, with Undefined as zero.
/// </summary>
public enum ResourceItemCategory
{
    Undefined = 0,
    HabitatItems,
    CompanionItems,
    WorldExitItems
}
