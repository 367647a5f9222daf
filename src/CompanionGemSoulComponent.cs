/*
 * Companion gem soul data: its hover grid position and companion type.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Core]
public class CompanionGemSoulComponent : IComponent
{
    public IntVector2 hoverPosition;
    public CompanionType companionType;
}
