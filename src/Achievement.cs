/// <summary>
/// Five achievement identifiers: three per-world star goals and two boss goals.
/// </summary>
public enum Achievement
{
    AllLevels3StarsWorld1,
    AllLevels3StarsWorld2,
    AllLevels3StarsWorld3,
    BeatBoss1,
    BeatBoss2,
}
