/*
 * Kinds of collectable pieces, read from and written to JSON by name through StringEnumConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

[JsonConverter(typeof(StringEnumConverter))]
public enum CollectableType
{
    MovableBlocker,
    StaticBlocker,
    Boss1,
    Boss2,
    Boss3,
    BringDown,
    ItemLover,
    Bandit,
    SuperGemEater,
    Cage,
    Frost,
    Oil,
    ColorBlob
}
