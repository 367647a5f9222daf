/// <summary>
/// Resource groupings, numbered explicitly, with Undefined as zero.
/// </summary>
public enum ResourceFamily
{
    Undefined = 0,
    Resources = 1,
    Items = 2,
    Currencies = 3
}
