/*
 * One step of a companion's attack animation (see CompanionAttackAnimationStepType): how many
 * frames it lasts and what it needs. The companion's animation states play or are triggered with
 * companionState; a move goes to position with easing; turning towards the target depends on
 * regularDirection, the way the companion faces by default; impact particles are placed at offset
 * from the target.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class CompanionAttackAnimationStep
{
    public CompanionAttackAnimationStepType type;
    public int duration;
    public CompanionState companionState;
    public CompanionAttackAnimationPosition position = new CompanionAttackAnimationPosition();
    public Ease easing = Ease.Linear;
    public CompanionDirection regularDirection;
    public Vector2 offset;
}

/// <summary>
/// A point given as an offset from an anchor: the attacked board cell or the companion's own slot.
/// </summary>
[Serializable]
public class CompanionAttackAnimationPosition
{
    public enum Anchor
    {
        Target,
        Companion
    }

    public Anchor anchor;
    public Vector2 offset;

    public Vector2 GetPositionRelativeToAnchor(IntVector2 targetPosition, IntVector2 companionPosition)
    {
        var anchorPosition = anchor == Anchor.Target ? targetPosition : companionPosition;
        return (Vector2)anchorPosition + offset;
    }
}
