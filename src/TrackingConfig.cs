/*
 * Funnel steps from config, keyed by string with unsigned values.
 */
using System.Collections.Generic;

public class TrackingConfig : IConfig
{
    public Dictionary<string, uint> funnel_steps;
}
