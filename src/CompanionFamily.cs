/*
 * Seven companion families, serializable and written to JSON by name through StringEnumConverter.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

[Serializable]
[JsonConverter(typeof(StringEnumConverter))]
public enum CompanionFamily
{
    CompanionFamily1,
    CompanionFamily2,
    CompanionFamily3,
    CompanionFamily4,
    CompanionFamily5,
    CompanionFamily6,
    CompanionFamily7
}
