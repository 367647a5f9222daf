/// <summary>
/// Six gem colors numbered 0 to 5, plus Random at 999, which lies outside that range.
/// </summary>
public enum GemColor
{
    Color0 = 0,
    Color1 = 1,
    Color2 = 2,
    Color3 = 3,
    Color4 = 4,
    Color5 = 5,
    Random = 999
}
