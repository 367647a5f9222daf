/*
 * Holds the companion slider panel controller on one world entity.
 */
using Entitas;
using Entitas.CodeGenerator;

[World]
[SingleEntity]
public class CompanionSliderComponent : IComponent
{
    public CompanionSliderPanel controller;
}
