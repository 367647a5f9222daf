/*
 * Kinds of bonus, serializable and written to JSON by name through StringEnumConverter; Undefined
 * is the zero default.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

[Serializable]
[JsonConverter(typeof(StringEnumConverter))]
public enum BonusType
{
    Undefined,
    Lives,
    ExtraMoves,
    UnlimitedLives,
    PermanentExtraLives,
    PermanentLiveRechargeSpeedUp,
    PermanentExtraMoves,
    PermanentConstructionSpeedUp,
    PermanentScoreBonus,
}
