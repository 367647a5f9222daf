/*
 * Implements IFunnelTracker with every method empty, so calling any of them records nothing, keeps
 * no state and has no effect. Any caller holding an IFunnelTracker can use it where funnel,
 * loading and world map events should be ignored.
 */
using Entitas;

public class FunnelNullTracker : IFunnelTracker
{
    public void SetCurrentWorld(string worldId) { }

    public void Setup(Pool metaPool, ITracker tracker)
    {
    }

    /// <summary>
    /// The round arguments are ignored, and nothing carries over to EndOfRound.
    /// </summary>
    public void StartOfRound(Pool corePool, GameSessionComponent gameSession, PlayerState state, SbsTracker sbsTracker)
    {

    }

    public void EndOfRound()
    {
    }

    public void TrackFunnel(string stepname)
    {
    }

    public void TrackHitPlayForNextLevel(string nodeId)
    {
    }
    
    public void TrackRewards(string nodeId)
    {
    }

    public void TrackCompanionMapDialog(string textKey)
    {
    }

    public void UpdateCurrentLevelNumber() { }

    public void TrackLevelInfoPopup(string nodeId) { }

    public void TrackMissionBridge(string stepName, string nodeId) { }

    public void TrackEndOfWorld() { }

    public void TrackStartLoadingLevel(string levelId) { }

    public void TrackEndLoadingLevel(string levelId) { }

    public void TrackStartLoadingWorldMap(string nodeId, string levelId) { }

    public void TrackEndLoadingWorldMap(string nodeId, string levelId) { }

    public void TrackOnLevelStarted(string nodeId) { }
}
