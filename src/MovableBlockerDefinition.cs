/*
 * Defines the '-' blocker that can be swapped and trickled like a gem. It adds those flags, its
 * collectable type and a despawn animation on top of the shared blocker components.
 */
using Entitas;

public class MovableBlockerDefinition : BaseBlockerDefinition
{

    public MovableBlockerDefinition() : base('-')
    {
    }

    protected override void AddComponents(Entity entity, GemProperties properties)
    {
        // The shared blocker setup runs first, before this type's own components.
        base.AddComponents(entity, properties);
        entity.AddPieceType(PieceType.MovableBlocker);
        entity.isMovableBlockerViewControllerInfo = true;
        entity.isTrickleable = true;
        entity.isSwappable = true;
        entity.isGameboardElement = true;
        entity.isCompanionTarget2 = true;
        entity.ReplaceDestroyAnimation(new DespawnAnimation(AnimationPhase.Despawn));
        entity.AddCollectable(CollectableType.MovableBlocker);
        entity.AddImmuneToOil(OilImmunity.ImmuneToCoverOnly);
    }
}
