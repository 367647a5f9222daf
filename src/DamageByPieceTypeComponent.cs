/*
 * Lists the piece types that damage this entity when destroyed on the same grid cell.
 */
using System.Collections.Generic;
using Entitas;

[Core]
public class DamageByPieceTypeComponent : IComponent
{
    public HashSet<PieceType> types;
}
