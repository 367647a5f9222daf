/*
 * Activates a supergem by calling the handler's Execute with the given score callback.
 */
using System;

public class SupergemActivator : ISupergemActivator
{
    public void Activate(ISupergemHandler handler, Action<ScoreEvent> addScoreHandler)
    {
        handler.Execute(addScoreHandler);
    }
}
