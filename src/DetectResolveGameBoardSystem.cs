/*
 * Each frame sets the pool's ResolveGameBoard flag when any entity gained a GridPosition or
 * ShapedMatches was added since the last run, then empties both collectors for the next frame.
 * SetPool must run before Execute, as it creates the collectors.
 */
using Entitas;

public class DetectResolveGameBoardSystem : ISetPool, IExecuteSystem
{
    private Pool _pool;
    private EntityCollector _positionObserver, _matchesObserver;

    public void SetPool(Pool pool)
    {
        _pool = pool;
        _positionObserver = new EntityCollector(new Entitas.Group[] { _pool.GetGroup(CoreMatcher.GridPosition) }, new GroupEventType[] { GroupEventType.OnEntityAdded });
        _matchesObserver = new EntityCollector(new Entitas.Group[] { _pool.GetGroup(CoreMatcher.ShapedMatches) }, new GroupEventType[] { GroupEventType.OnEntityAdded });
    }

    public void Execute()
    {
        var resolveGameBoard = _positionObserver.collectedEntities.Count > 0 || _matchesObserver.collectedEntities.Count > 0;
        _pool.isResolveGameBoard = resolveGameBoard;

        _positionObserver.ClearCollectedEntities();
        _matchesObserver.ClearCollectedEntities();
    }
}
