/*
 * Config that maps string keys to habitats. Each habitat maps upgrade numbers to resource costs, a
 * bonus type and value, and a duration.
 */
using System.Collections.Generic;

public class HabitatConfig : Dictionary<string, Habitat>, IConfig
{
}

public class Habitat
{
    public Dictionary<int, HabitatUpgrade> upgrades;
    public string companionFamily;
}

public class HabitatUpgrade
{
    public Dictionary<ResourceType, int> costs;
    public BonusType bonusType;
    public float bonusValue;
    public int duration;
}
