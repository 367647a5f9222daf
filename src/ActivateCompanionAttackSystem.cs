/*
 * Applies companion attacks: each entity that gains a companion attack is flagged activated, then
 * its primary target and every secondary target take that companion type's damage. A breadcrumb is
 * logged once per batch, before any damage is dealt. Null targets are skipped without error.
 */
using Entitas;
using NLog;
using Alsanor.Services.ErrorAnalytics;

public class ActivateCompanionAttackSystem : IReactiveSystem
{
    public TriggerOnEvent trigger { get {return CoreMatcher.CompanionAttack.OnEntityAdded();} }

    public void Execute(System.Collections.Generic.List<Entity> entities)
    {
        ErrorAnalytics.AddBreadcrumb("Activate companion attack");

        foreach (var entity in entities)
        {
            entity.isActivated = true;

            CompanionAttackComponent attackComponent = entity.companionAttack;
            DamageTargetAtPosition(attackComponent.companionType, attackComponent.primaryTarget);

            foreach (var targetEntity in attackComponent.secondaryTargets)
            {
                DamageTargetAtPosition(attackComponent.companionType, targetEntity);
            }
        }

    }

    static void DamageTargetAtPosition(CompanionType companionType, Entity target)
    {
        if (target == null)
        {
            return;
        }

        var damageCount = CompanionHelper.GetDamageCountForCompanionType(companionType);
        // Each hit is a separate Damager with its own uid, so with a damage count of 2, a primary
        // and two secondary targets receive six DamagedBy calls in total.
        for (var i = 0; i < damageCount; i++)
        {
            target.DamagedBy(new Damager()
            {
                type = DamagerType.Companion,
                uid = DamagerUidGenerator.Next
            });
        }
    }
}
