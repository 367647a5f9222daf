/*
 * Applies time-scale lerp commands from the core pool to groups of time controllers. A collector
 * gathers LerpTimeScale entities as they are added, and each Update executes and destroys them. A
 * command starts a coroutine for every TimeController entity in its time group and replaces any
 * lerp already running on that controller, so the newest command wins. The coroutine waits for the
 * delay, moves the scale from its current value to the target over the duration, sets the target
 * exactly, and then calls onFinished.
 */
using System;
using Entitas;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoreGameTimeController : MonoBehaviour
{
    private Pool _corePool;

    private EntityCollector _lerpTimeScaleCollector;

    private Group _timeControllers;

    /// <summary>
    /// Tracks the running coroutine for each controller so a new command can stop the old one.
    /// Entries are overwritten, not removed, when a lerp ends.
    /// </summary>
    private Dictionary<ITimeController, Coroutine> _activeLerps = new Dictionary<ITimeController, Coroutine>();

    void OnDisable()
    {
        if (_lerpTimeScaleCollector != null)
        {
            _lerpTimeScaleCollector.Deactivate();
        }
    }

    void OnEnable()
    {
        _corePool = Pools.core;

        _lerpTimeScaleCollector = _corePool.GetGroup(CoreMatcher.LerpTimeScale).CreateCollector(GroupEventType.OnEntityAdded);
        _timeControllers        = _corePool.GetGroup(CoreMatcher.TimeController);

        _lerpTimeScaleCollector.Activate();
    }

    void Update()
    {
        // The collected entities are copied into a list borrowed from SagaPool.entityLists, and
        // the list is pushed back at the end. The loop therefore works on a snapshot while it
        // destroys entities.
        List<Entity> entities = SagaPool.entityLists.Get();
        entities.AddRange(_lerpTimeScaleCollector.collectedEntities);

        foreach (Entity lerpTimeCommand in entities)
        {
            ExecuteCommand(lerpTimeCommand);

            _corePool.DestroyEntity(lerpTimeCommand);
        }

        // Clearing after the loop means each collected command runs once.
        _lerpTimeScaleCollector.ClearCollectedEntities();

        SagaPool.entityLists.Push(entities);
    }

    private void ExecuteCommand(Entity lerpCommandEntity)
    {
        var lerpDuration       = lerpCommandEntity.lerpTimeScale.lerpDuration;
        var delay              = lerpCommandEntity.lerpTimeScale.delay;
        var targetTimeScale    = lerpCommandEntity.lerpTimeScale.targetTimeScale;
        var onFinished         = lerpCommandEntity.lerpTimeScale.onFinished;
        var onFinishedArgs     = lerpCommandEntity.lerpTimeScale.onFinishedArgs;
        var timeGroup          = lerpCommandEntity.lerpTimeScale.timeGroup;

        // A command whose time group matches no controller changes nothing, and its onFinished is
        // never called.
        var timeEntities = _timeControllers.GetEntities();

        foreach (var entity in timeEntities)
        {
            if (entity.timeController.timeGroup == timeGroup)
            {
                var controller = entity.timeController.timeController;
                Coroutine running;
                // Stopping the previous coroutine also drops its onFinished, because the callback
                // runs only at the end of the coroutine.
                if (_activeLerps.TryGetValue(controller, out running) && running != null)
                {
                    StopCoroutine(running);
                }
                _activeLerps[controller] = StartCoroutine(LerpTimeScale(controller, delay, targetTimeScale, lerpDuration, onFinished, onFinishedArgs));
            }
        }
    }

    /// <summary>
    /// Here delay and lerpDuration count frames, and the loop bound truncates lerpDuration to an
    /// int. For example, a duration of 3 sets t = 0, 1/3 and 2/3 on three frames, then sets the
    /// target.
    /// </summary>
    private IEnumerator LerpTimeScaleFrames(ITimeController timeController, float delay, float targetTimeScale, float lerpDuration, Action<object> onFinished, object onFinishedArgs)
    {
        for (int i = 0; i < delay; ++i)
            yield return null;

        float baseTimeScale = timeController.GetTimeScale();
        
        int framesCounted   = 0;

        while (framesCounted < (int)lerpDuration)
        {
            // Inside the loop t stays below 1; the exact target is set after the loop.
            float t         = ((int)lerpDuration != 0) ? framesCounted / lerpDuration : 0;
            float timeScale = Mathf.Lerp(baseTimeScale, targetTimeScale, t);

            timeController.SetTimeScale(timeScale);

            framesCounted  += 1;

            yield return null;
        }

        timeController.SetTimeScale(targetTimeScale);

        if (onFinished != null)
        {
            onFinished(onFinishedArgs);
        }
    }

    private IEnumerator LerpTimeScale(ITimeController timeController, float delay, float targetTimeScale, float lerpDuration, Action<object> onFinished, object onFinishedArgs)
    {
        float timeElapsed   = 0f;

        // WaitForSeconds counts in Unity's scaled time, not in this controller's scale.
        yield return new WaitForSeconds(delay);

        // The base value is read after the delay, so a change made during the wait becomes the
        // starting point.
        float baseTimeScale = timeController.GetTimeScale();
        
        while (timeElapsed < lerpDuration)
        {
            // Example: base 1, target 0 and duration 0.5 give t = 0.5 and a scale of 0.5 after
            // 0.25 s. A zero duration skips the loop and jumps straight to the target.
            float t         = Mathf.Abs(lerpDuration) > float.Epsilon ? timeElapsed / lerpDuration : 0;
            float timeScale = Mathf.Lerp(baseTimeScale, targetTimeScale, t);

            timeController.SetTimeScale(timeScale);

            // Time.deltaTime follows Time.timeScale, not the scale being lerped.
            timeElapsed    += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }

        timeController.SetTimeScale(targetTimeScale);

        if (onFinished != null)
        {
            onFinished(onFinishedArgs);
        }
    }
}
