/*
 * Ends the companion attack tutorial when a DismissCompanionAttackTutorial request appears. It
 * hides the speech line, ramps time groups 4 and 666 back to normal speed, and destroys the
 * request entities. Once group 4 has resumed, it removes the screen highlight.
 */
using System.Collections.Generic;
using Entitas;

public class DismissCompanionAttackTutorialSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem, IEnsureComponents, IExcludeComponents {
    Pool _core;

    EntityCollector _dissmisTutorialCollector;

    public TriggerOnEvent trigger { get { return CoreMatcher.DismissCompanionAttackTutorial.OnEntityAdded(); } }
    public IMatcher excludeComponents { get { return CoreMatcher.Destroy; } }
    public IMatcher ensureComponents { get { return CoreMatcher.DismissCompanionAttackTutorial; } }

    public void SetPool(Pool pool)
    {
        _core = pool;
    }

    /// <summary>
    /// The hide and unpause steps run once per batch, however many requests arrived, and then every
    /// request entity is destroyed.
    /// </summary>
    public void Execute(List<Entity> entities)
    {
        HideExplanation();
        UnpauseCompanionAttack();
        foreach (var entity in entities) {
            _core.DestroyEntity(entity);
        }
    }

    void UnpauseCompanionAttack()
    {
        // Brings time groups 4 and 666, the same groups frozen in
        // ActivateCompanionAttackTutorialSystem, back to scale 1 over 0.5 s with no delay. Only
        // the group-4 lerp carries a callback.
        _core.CreateEntity().AddLerpTimeScale(0f, 1f, 0.5f, 4, OnCompanionAttackUnpaused, null);
        _core.CreateEntity().AddLerpTimeScale(0f, 1f, 0.5f, 666, null, null);
    }
    void HideExplanation()
    {
        _core.CreateEntity().isHideCompanionSpeechLine = true;
    }

    void OnCompanionAttackUnpaused(object args)
    {
        DisableHighlightOverlay(args);
    }

    void DisableHighlightOverlay(object args)
    {
        // The check avoids removing a highlight that is not present.
        if (_core.hasScreenPositionHighlight) {
            _core.RemoveScreenPositionHighlight();
        }
    }
}
