/*
 * Twenty-one companion identifiers, serializable and written to JSON by name through
 * StringEnumConverter, so renaming a member changes the JSON text they read and write.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

[Serializable]
[JsonConverter(typeof(StringEnumConverter))]
public enum CompanionType
{
    Companion1_1,
    Companion1_2,
    Companion1_3,
    Companion2_1,
    Companion2_2,
    Companion2_3,
    Companion3_1,
    Companion3_2,
    Companion3_3,
    Companion4_1,
    Companion4_2,
    Companion4_3,
    Companion5_1,
    Companion5_2,
    Companion5_3,
    Companion6_1,
    Companion6_2,
    Companion6_3,
    Companion7_1,
    Companion7_2,
    Companion7_3,
}
