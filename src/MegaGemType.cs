/// <summary>
/// Pairings of line, bomb and color gems, each pair appearing once, with None as zero.
/// </summary>
public enum MegaGemType
{
    None = 0,
    LineLine = 1,
    LineBomb = 2,
    LineColor = 3,
    BombBomb = 4,
    BombColor = 5,
    ColorColor = 6
};
