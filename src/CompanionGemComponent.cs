/*
 * Marks an entity as a companion gem of the given companion type.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGenerator;

[Core]
public class CompanionGemComponent : IComponent
{
    public CompanionType companionType;
}
