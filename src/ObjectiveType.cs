/*
 * Level objective kinds, written to JSON by name, with None as zero.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

[JsonConverter(typeof(StringEnumConverter))]
public enum ObjectiveType
{
    None,
    BringDown,
    Collectables
}
