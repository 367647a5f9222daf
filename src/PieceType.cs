/// <summary>
/// Board piece kinds; Gem to Bandit are numbered 0 to 9, and Cage restarts the numbering at 10.
/// </summary>
public enum PieceType
{
    Gem,
    ColorBlob,
    StaticBlocker,
    MovableBlocker,
    Blank,
    Plain,
    Bridge,
    BringDown,
    ItemLover,
    Bandit,
    SuperGemEater = 14,
    SuperGemEaterFull = 15,
    Cage = 10,
    Boss,
    Frost,
    Oil,
    MegaGem
}
