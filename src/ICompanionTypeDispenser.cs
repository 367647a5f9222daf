/// <summary>
/// Picks one companion type from an array, given a random float.
/// </summary>
public interface ICompanionTypeDispenser
{
    CompanionType GetCompanionType(CompanionType[] companions, float random);
}
