/*
 * Timed world node with resource costs and an integer duration.
 */
using System.Collections.Generic;

public interface ITimerNode : IWorldNode
{
    Dictionary<ResourceType, int> costs { get; set; }
    int duration { get; set; }
}
