/*
 * Funnel analytics. Setup receives the meta pool and an ITracker. StartOfRound takes the core
 * pool, the session, the player state and an SbsTracker, while the remaining calls each record one
 * step by world, node, level or text key.
 */
using Entitas;

public interface IFunnelTracker
{
    void SetCurrentWorld(string worldId);
    void Setup(Pool metaPool, ITracker tracker);
    void StartOfRound(Pool corePool, GameSessionComponent gameSession, PlayerState state, SbsTracker sbsTracker);
    void EndOfRound();
    void TrackFunnel(string stepname);
    void TrackHitPlayForNextLevel(string nodeId);
    void TrackRewards(string nodeId);
    void TrackCompanionMapDialog(string textKey);
    void UpdateCurrentLevelNumber();
    void TrackLevelInfoPopup(string nodeId);
    void TrackMissionBridge(string stepName, string nodeId);
    void TrackEndOfWorld();
    /// <summary>
    /// Level loading is reported as a start call and an end call, each keyed by level id; world map
    /// loading also carries a node id.
    /// </summary>
    void TrackStartLoadingLevel(string levelId);
    void TrackEndLoadingLevel(string levelId);
    void TrackStartLoadingWorldMap(string nodeId, string levelId);
    void TrackEndLoadingWorldMap(string nodeId, string levelId);
    void TrackOnLevelStarted(string nodeId);
}
