/// <summary>
/// Oil immunity levels: immune to both puddle and cover, or to cover only.
/// </summary>
public enum OilImmunity
{
    ImmuneToPuddleAndCover,
    ImmuneToCoverOnly
}
