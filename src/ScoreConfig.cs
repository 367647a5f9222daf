/*
 * Score values keyed by ScoreEventType, filled directly as a dictionary config.
 */
using System.Collections.Generic;

public class ScoreConfig : Dictionary<ScoreEventType, ScoreEventValue>,IConfig
{
}
