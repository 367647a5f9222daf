/*
 * Activates a super gem through its handler, passing along a score callback.
 */
using System;

public interface ISupergemActivator
{
    void Activate(ISupergemHandler handler, Action<ScoreEvent> addScoreHandler);
}
