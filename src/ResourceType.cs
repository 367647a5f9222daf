/*
 * Resource kinds numbered explicitly from 0 to 19: currency, three resources, seven C items, seven
 * H items and ItemM. JSON uses the names through StringEnumConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

[JsonConverter(typeof(StringEnumConverter))]
public enum ResourceType
{
    Undefined = 0,
    Currency = 1,
    Resource1 = 2,
    Resource2 = 3,
    Resource3 = 4,
    ItemC1 = 5,
    ItemC2 = 6,
    ItemC3 = 7,
    ItemC4 = 8,
    ItemC5 = 9,
    ItemC6 = 10,
    ItemC7 = 11,
    ItemH1 = 12,
    ItemH2 = 13,
    ItemH3 = 14,
    ItemH4 = 15,
    ItemH5 = 16,
    ItemH6 = 17,
    ItemH7 = 18,
    ItemM = 19
}
