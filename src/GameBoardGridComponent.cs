/*
 * Single-entity component holding a set of entities per cell, indexed [x, y].
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator;

[Core]
[SingleEntity]
public class GameBoardGridComponent : IComponent
{
    public HashSet<Entity>[,] grid;
}
