/// <summary>
/// Sources that can damage a board element, with Undefined as the zero default.
/// </summary>
public enum DamagerType
{
    Undefined,
    ShapedMatch,
    SuperGem,
    Companion,
    ItemLover,
    Delayed,
    CagedAndBanditOccupied,
    Neighbour
}
