/*
 * At start-up, creates and initializes the player state service, stores it on the meta pool, then
 * syncs its data, and sets up the tracker with the persistent data path and the meta pool. The
 * service is stored before the sync, so the pool already holds it during that call.
 */
using Entitas;
using Alsanor.Services.ErrorAnalytics;

public class InitializeServicesSystem : ISetPool, IInitializeSystem
{
    private Pool _metaPool;

    public void SetPool(Pool metaPool)
    {
        _metaPool = metaPool;
    }

    public void Initialize()
    {
        ErrorAnalytics.AddBreadcrumb("Initialize services system");
        PlayerStateService playerStateService = new PlayerStateService();
        playerStateService.Init();
        _metaPool.SetPlayerStateService(playerStateService);
        playerStateService.SyncDataWithSBS();

        Tracker.instance.InitRoundTrackerService(Alsanor.Tracking.Tracking.persistentDataPath);
        Tracker.instance.InitMetaPoolTracker(_metaPool);
    }
}
