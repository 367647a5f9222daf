/*
 * An ITracker whose tracking methods all do nothing; Tracker.instance falls back to it when no
 * real tracker was set.
 */
using Entitas;

public class NullTracker: ITracker
{
    public void InitMetaPoolTracker(Pool meta)
    {
    }
        
    public void InitRoundTrackerService(string path)
    {
    }
		
    public void TrackTransaction(string transactionItem, int amountSpent, Tracker.HCT transactionCallType, string itemId, int amountOfItem)
    {
    }
		
    public void TrackStartOfRound(Pool corePool, Pool metaPool, GameSessionComponent gameSession)
    {
    }
			
    public void TrackEndOfRound(GameSessionComponent gameSession)
    {
    }
		
    public void TrackFunnel(string stepname)
    {
    }

    public void TrackCheater()
    {
    }

    public void TrackPostMoves()
    {
    }

    public void TrackEvent(string eventName, string value, string additionalParam)
    {
    }

    public void TrackLevelFeedback(float difficulty, FeedbackPopupController.FeedbackEmotions emotion, string feedback)
    {
    }

    public void TrackSessionStart()
    {
    }

    public CoreDataTracker CoreData()
    {
        // A new CoreDataTracker is returned on each call, not a shared one.
        return new CoreDataTracker();
    }

    public IFunnelTracker FunnelTracker()
    {
        // Likewise returns a fresh FunnelNullTracker, so callers always receive a non-null funnel
        // tracker.
        return new FunnelNullTracker();
    }
}
