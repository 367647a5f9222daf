/*
 * Each frame, drops the meta pool's show-me request once the current world differs from the world
 * the request was made in.
 */
using Entitas;

public class RemoveShowMeAfterWorldSwitchSystem : IExecuteSystem
{
    readonly Pool _metaPool;

    public RemoveShowMeAfterWorldSwitchSystem(Pool metaPool)
    {
        _metaPool = metaPool;
    }

    public void Execute()
    {
        if (_metaPool.hasShowMeLevelAfterSwitchingWorlds && _metaPool.showMeLevelAfterSwitchingWorlds.sourceWorldId != _metaPool.currentWorldConfig.config.worldId)
        {
            _metaPool.RemoveShowMeLevelAfterSwitchingWorlds();
        }
    }
}
