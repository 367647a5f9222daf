/*
 * Record of one candidate swap: the from and to positions, the entities it would match and the two
 * entities being swapped. Fields are readonly and set only by the constructor and exposed through
 * getters. The matched array is returned by reference. ToString prints only the two positions.
 */
using Entitas;

public class PossibleMove
{
    readonly IntVector2 _from;
    readonly IntVector2 _to;

    readonly Entity[] _matchedEntities;
    readonly Entity _swappedEntity;
    readonly Entity _otherSwappedEntity;

    public PossibleMove(IntVector2 from, IntVector2 to, Entity[] matchedEntities, Entity swappedEntity, Entity otherSwappedEntity)
    {
        this._from = from;
        this._to = to;

        this._matchedEntities = matchedEntities;
        this._swappedEntity = swappedEntity;
        this._otherSwappedEntity = otherSwappedEntity;
    }

    public IntVector2 from { get { return _from; } }
    public IntVector2 to { get { return _to; } }

    public Entity[] matchedEntities { get { return this._matchedEntities; } }
    public Entity swappedEntity { get { return this._swappedEntity; } }
    public Entity otherSwappedEntity { get { return this._otherSwappedEntity; } }

    public override string ToString()
    {
        return $"[PossibleMove: from={ from }, to={ to }]";
    }
}
