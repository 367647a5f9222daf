/// <summary>
/// Single-bit direction values: the sides use bits 4 to 7 and the corners bits 0 to 3, so any
/// combination fits in one byte, for example NORTH | UPPER_RIGHT = 0x11.
/// </summary>
public static class DirectionValue
{
    public const int NORTH = 0x10;
    public const int EAST = 0x20;
    public const int SOUTH = 0x40;
    public const int WEST = 0x80;

    public const int UPPER_RIGHT = 0x1;
    public const int LOWER_RIGHT = 0x2;
    public const int LOWER_LEFT = 0x4;
    public const int UPPER_LEFT = 0x8;
}
