/*
 * Exposes the inherited lists of initialize and execute systems directly, so callers share those
 * same lists.
 */
using System.Collections.Generic;
using Entitas;

public class InspectableFeature : SagaFeature
{

    public InspectableFeature(string name) : base (name)
    {
    }

    public List<IInitializeSystem> initializeSystems { get { return _initializeSystems; } }

    public List<IExecuteSystem> executeSystems { get { return _executeSystems; } }
}
