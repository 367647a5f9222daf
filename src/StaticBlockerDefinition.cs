/*
 * Defines the 'x' blocker that stays in place. It adds no swap or trickle flags, only the shared
 * blocker components plus its view flag, collectable type and despawn animation.
 */
using Entitas;

public class StaticBlockerDefinition : BaseBlockerDefinition
{
    public StaticBlockerDefinition() : base('x')
    {
    }

    protected override void AddComponents(Entity entity, GemProperties properties)
    {
        base.AddComponents(entity, properties);
        entity.AddPieceType(PieceType.StaticBlocker);
        entity.isStaticBlockerViewControllerInfo = true;
        entity.isGameboardElement = true;
        entity.isCompanionTarget1 = true;
        entity.ReplaceDestroyAnimation(new DespawnAnimation(AnimationPhase.Despawn));
        entity.AddCollectable(CollectableType.StaticBlocker);
        entity.AddImmuneToOil(OilImmunity.ImmuneToCoverOnly);
    }
}
