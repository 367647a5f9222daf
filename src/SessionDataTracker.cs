/*
 * Counts finished rounds and the time since OnSessionStart, and adds both to the session-end
 * payload as "rounds" and "duration". The rounds count is then reset.
 */
using System;
using System.Collections.Generic;
using Alsanor.Tracking;

public class SessionDataTracker
{
    private DateTime _startTime;
    private int _roundsPlayed;

    public void EndOfRound()
    {
        _roundsPlayed += 1;
    }

    public void OnSessionStart(ISessionTrackerData sessionTrackerData)
    {
        _startTime = DateTime.UtcNow;
    }

    public void OnSessionEnd(Dictionary<string, object> obj)
    {
        obj["rounds"] = _roundsPlayed;
        // The cast truncates, so 125.9 s becomes 125. _startTime is not reset, so an end without a
        // new start measures from the previous start.
        var sessionDuration = (int) DateTime.UtcNow.Subtract(_startTime).TotalSeconds;
        obj["duration"] = sessionDuration;
        ResetSessionData();
    }

    private void ResetSessionData()
    {
        _roundsPlayed = 0;
    }
}
