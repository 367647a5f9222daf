/*
 * Handles a companion attack entity that gains Activated by pausing the attack and pointing out
 * its target the first time the player sees that companion attack. The loop ends after its first
 * entity, so only the first entity of each batch is checked. The check requires four things: the
 * player state must not mark this companion type as explained, the primary target's health must be
 * exactly zero, CompanionHelper must accept the target, and the level's scripted tutorial must be
 * over. When all hold, two time-scale lerps freeze time just before the damage frame. A screen
 * highlight on the target is queued for the moment the freeze starts. When the group-4 lerp
 * finishes, HandleCompanionStopped shows the explanation line and records the type as explained.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using Alsanor.Services.ErrorAnalytics;

public class ActivateCompanionAttackTutorialSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem, IEnsureComponents {
    Pool _core;
    readonly PlayerState _playerState;

    /// <summary>
    /// Loaded once in SetPool and searched by companion type in both Execute and
    /// StopAttackAnimation.
    /// </summary>
    CompanionAttackAnimations _animationDescriptions;

    public ActivateCompanionAttackTutorialSystem(PlayerState playerState)
    {
        _playerState = playerState;
    }

    public TriggerOnEvent trigger { get { return CoreMatcher.Activated.OnEntityAdded(); } }
    public IMatcher ensureComponents { get { return CoreMatcher.CompanionAttack; } }

    public void SetPool(Pool pool)
    {
        _core = pool;
        _animationDescriptions = Assets.GetAsset<CompanionAttackAnimations>("assets/assetbundlesources/coregame/animations/data/companionattackanimations.asset");
    }

    public void Execute(List<Entity> entities)
    {
        var accumulatedDelay = 0f;

        foreach (var entity in entities) {

            var animationDescription = _animationDescriptions.animations.Find(a => a.companionType.Equals(entity.companionAttack.companionType));

            if (ShallActivateTutorial(entity)) {
                ErrorAnalytics.AddBreadcrumb("Activate companion attack tutorial");
                var stopAttackAnimationDuration = StopAttackAnimation(entity, accumulatedDelay);
                HighlightAttackPosition(entity, accumulatedDelay + stopAttackAnimationDuration);
            }

            accumulatedDelay += animationDescription.GetTotalSeconds();

            break;
        }
    }

    /// <summary>
    /// A missing dictionary entry and a stored false both count as not yet shown.
    /// </summary>
    bool ShallActivateTutorial(Entity e)
    {
        var c = e.companionAttack;
		bool tutorialAlreadyShown;
        var meetsConditions =
            (_playerState.companionAttackExplained.TryGetValue(c.companionType, out tutorialAlreadyShown) == false
			|| !tutorialAlreadyShown)
			&& c.primaryTarget.health.value == 0;

		if (meetsConditions && CompanionHelper.IsPrimaryTargetForCompanion(c.companionType, c.primaryTarget) && IsCoreGameplayTutorialFinished())
		{
			return true;
		}

        return false;
    }

    /// <summary>
    /// With no level tutorial this returns true at once. Otherwise it takes the largest
    /// numberOfMove over all steps and needs at least two moves beyond it. For example, steps at
    /// moves 0, 2 and 5 give 5, so the result is true only once movesCount.made is 7 or more.
    /// </summary>
    bool IsCoreGameplayTutorialFinished()
    {
        if (_core.level.instance.tutorial == null) {
            return true;
        }

        var madeMoves = _core.movesCount.made;
        var lastTutorialStepMoves = 0;
        for (var i = 0; i < _core.level.instance.tutorial.steps.Length; i++) {
            var step = _core.level.instance.tutorial.steps[i];
            if (lastTutorialStepMoves < step.numberOfMove) {
                lastTutorialStepMoves = step.numberOfMove;
            }
        }

        if (madeMoves > lastTutorialStepMoves + 1) {
            return true;
        }

        return false;
    }

    void HighlightAttackPosition(Entity e, float delay)
    {
        var primaryTarget = e.companionAttack.primaryTarget;

        _core.ReplaceScreenPositionHighlight(primaryTarget, delay);
    }

    /// <summary>
    /// Returns the pause offset so the highlight can start exactly when time stops.
    /// </summary>
    float StopAttackAnimation(Entity e, float otherCompanionsDelay)
    {
        var c = e.companionAttack;
        var animationDescription = _animationDescriptions.animations.Find(a => a.companionType.Equals(c.companionType));
        var frames = animationDescription.GetFramesBefore(CompanionAttackAnimationStepType.DamagePrimaryTarget);
        // The 0.95 factor stops time slightly before the damage step. For example, a damage step
        // 1.0 s into the animation gives a freeze at 0.95 s, plus any earlier delay.
        var seconds = CompanionAttackAnimation.FramesToSeconds((int)frames) * 0.95f;

        // This lerp drops time group 4 to scale 0 with no lerp duration and carries the attacking
        // entity, which HandleCompanionStopped later casts back from the args.
        _core.CreateEntity().AddLerpTimeScale(otherCompanionsDelay + seconds, 0f, 0f, 4, HandleCompanionStopped, e);
        // Group 666 is frozen at the same moment but needs no callback;
        // DismissCompanionAttackTutorialSystem restores both groups.
        _core.CreateEntity().AddLerpTimeScale(otherCompanionsDelay + seconds, 0f, 0f, 666, null, null);

        return seconds;
    }

    void DisplayAttackExplanation(CompanionType companionType)
    {
        var key = GetAttackExplanationKey(companionType);

        var line = new CompanionDialogLine {
            textkey = key,
            emotion = CompanionState.Attack
        };
        _core.CreateEntity().AddShowCompanionSpeechLine(companionType, line);
    }

    /// <summary>
    /// Marking the type as explained here, and not when the pause is scheduled, records it only
    /// once the freeze has actually finished.
    /// </summary>
    void HandleCompanionStopped(object args)
    {
        var e = (Entity)args;
        var companionType = e.companionAttack.companionType;

        DisplayAttackExplanation(companionType);
        _playerState.companionAttackExplained[companionType] = true;
    }

    string GetAttackExplanationKey(CompanionType companion)
    {
        // The key is "tutorial.freeze." followed by the companion enum member's name in lower
        // case.
        var key = "tutorial.freeze.";
        var suffix = companion.ToString().ToLower();
        return key + suffix;
    }
}
