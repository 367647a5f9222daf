public enum GridLayerPriority
{
    Frost = 0,
    OilPuddle = 1,
    BringDown = 2,
    Bandit = 3,
    Gems = 4,
    Cage = 5,
    OilCover = 6,
    Itemlover = 7,
    MegaGem = 8     // needs to be on top of everything else, else render box would move mega gem down
}
