/*
 * System group that passes Initialize to its child systems only on the first call, so later calls
 * do not initialize them again.
 */
using Entitas;

public class SagaFeature : Systems
{
    bool _initialized;

    public SagaFeature(string name)
    {
    }

    public override void Initialize()
    {
        if (!_initialized)
        {
            _initialized = true;
            base.Initialize();
        }
    }
}
