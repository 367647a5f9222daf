/*
 * An Entitas world-pool component that holds a Mission and exposes its id, observed world and
 * node, type, costs and extra data as read-only pass-throughs. The changed, sortingOrder and
 * persistent fields are stored alongside it.
 */
using System.Collections.Generic;
using Entitas;

[WorldAttribute]
public class MissionComponent : IComponent
{
  public Mission instance;

  public MissionChangedState changed;

  public int sortingOrder;

  public bool persistent;

  public string id
  {
    get { return instance.id; }
  }

  public string observedWorldId
  {
    get { return instance.observedWorldId; }
  }

  public string observedWorldNodeId
  {
    get { return instance.observedWorldNodeId; }
  }

  public MissionType type
  {
    get { return instance.type; }
  }

  public Dictionary<ResourceType, int> costs
  {
    get { return instance.costs; }
  }

  public Dictionary<string, string> additionalData
  {
    get { return instance.additionalData; }
  }
}
