/// <summary>
/// Score value made of integer Base and Unit parts.
/// </summary>
public struct ScoreEventValue
{
    public int Base;
    public int Unit;
}
