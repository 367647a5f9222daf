/*
 * Board layers passed with a symbol to IPieceDefinitionsMap to look up a piece definition; JSON
 * uses the names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

[JsonConverter(typeof(StringEnumConverter))]
public enum DefinitionLayer
{
    Frosting,
    Oil,
    Gems,
    Items,
    CompanionGem,
    Cages,
    ItemLovers,
    Bandits,
    Bosses,
    SuperGemEater,
    ColorBlobs
}
