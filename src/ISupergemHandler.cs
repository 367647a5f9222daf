/*
 * Runs a super gem effect and reports score events through the callback.
 */
using System;

public interface ISupergemHandler
{
    void Execute(Action<ScoreEvent> addScore);
}
