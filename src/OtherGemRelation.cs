/// <summary>
/// Where another gem lies relative to this one: the sides, the diagonals, two cells away in a line,
/// or itself.
/// </summary>
public enum OtherGemRelation
{
    FromAbove,
    FromBelow,
    FromLeft,
    FromRight,
    FromLeftAbove,
    FromRightAbove,
    FromLeftBelow,
    FromRightBelow,
    FromAboveAbove,
    FromBelowBelow,
    FromLeftLeft,
    FromRightRight,
    Self
}
