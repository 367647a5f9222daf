/*
 * Shared Apply for board pieces: it checks the symbol and tags the entity, adds a grid position, a
 * despawn animation and Gems priority, and only then calls the subclass's AddComponents.
 */
using Entitas;

public abstract class BasePieceDefinition : BaseDefinition
{
	protected abstract void AddComponents(Entity entity, GemProperties properties);
    public abstract GemProperties GetProperties(Entity entity);

    public BasePieceDefinition(char symbol, DefinitionLayer layer) : base( symbol, layer)
    {
    }

    public virtual void Apply(Entity entity, char symbol, GemProperties properties, int x, int y)
    {
        base.Apply(entity, symbol);

        entity.AddGridPosition(new IntVector2(x, y));
        entity.AddDestroyAnimation( new DespawnAnimation( AnimationPhase.Despawn ) );
        entity.AddGridLayerPriority((int) GridLayerPriority.Gems);
        // This runs last, so subclasses must Replace or Remove the defaults above rather than Add
        // them a second time.
        AddComponents(entity, properties);
    }

    public override bool HandlesSymbol(char symbol)
    {
        return symbol == this.symbol;
    }
}
