/*
 * Pool-wide queue of preferred grid positions, read in first-in, first-out order.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGenerator;
using System.Collections.Generic;

[Core, SingleEntity]
public class CompanionGemSpawnPositionsComponent : IComponent
{
    public Queue<IntVector2> preferred;
}
