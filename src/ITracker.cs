/*
 * Analytics entry point, initialised with the meta pool and a round-tracker path. It records
 * transactions, round start and end, funnel steps, events, level feedback, session start and
 * cheaters. It also hands out the core data tracker and the funnel tracker.
 */
using Entitas;
using UnityEngine;

public interface ITracker
{
    void InitMetaPoolTracker(Pool meta);
    void InitRoundTrackerService(string path);
    void TrackTransaction(string transactionItem, int amountSpent, Tracker.HCT transactionCallType, string itemId, int amountOfItem);
    void TrackStartOfRound(Pool corePool, Pool metaPool, GameSessionComponent gameSession);
    void TrackEndOfRound(GameSessionComponent gameSession);
    void TrackFunnel(string stepname);
    void TrackCheater();
    void TrackEvent(string eventName, string value, string additionalParam = null);
    void TrackLevelFeedback(float difficulty, FeedbackPopupController.FeedbackEmotions emotion, string feedback);
    void TrackSessionStart();
    CoreDataTracker CoreData();
    IFunnelTracker FunnelTracker();
}
