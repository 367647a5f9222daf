/*
 * Root of all definitions. It pairs one symbol with a layer, and Apply stamps that pair onto an
 * entity as its DefinitionSymbol once the subclass's HandlesSymbol accepts the symbol; a rejected
 * symbol throws.
 */
using Entitas;

public abstract class BaseDefinition
{
    readonly char _symbol;
    readonly DefinitionLayer _layer;

    protected BaseDefinition(char symbol, DefinitionLayer layer)
    {
        _symbol = symbol;
        _layer = layer;
    }

    public virtual void Apply(Entity entity, char symbol)
    {
        if (HandlesSymbol(symbol))
        {
            entity.AddDefinitionSymbol(_symbol, layer);
        }
        else
        {
            throw new System.Exception("Entity does not correspond to the definition symbol '" + symbol + "'. Expected symbol '" + _symbol + "'");
        }
    }

	public char symbol { get { return _symbol; } }
	public DefinitionLayer layer { get { return _layer; } }

	public abstract bool HandlesSymbol(char symbol);
}
