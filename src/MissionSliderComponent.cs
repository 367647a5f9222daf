/*
 * Holds the mission slider panel controller on one world entity.
 */
using Entitas;
using Entitas.CodeGenerator;

[World]
[SingleEntity]
public class MissionSliderComponent : IComponent
{
    public MissionSliderPanel controller;
}
