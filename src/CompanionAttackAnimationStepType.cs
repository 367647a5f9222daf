/*
 * Serializable step kinds for a companion attack animation: delays, animations, movement, screen
 * shake, damage, hiding and impact particles.
 */
using System;

[Serializable]
public enum CompanionAttackAnimationStepType
{
    Delay,
    PlayAnimationImmediately,
    TriggerAnimation,
    MoveToPosition,
    FlipTowardsTarget,
    ScreenShake,
    DamagePrimaryTarget,
    DamageSecondaryTargets,
    HideCompanion,
    ShowImpactParticles
}
