/*
 * Marks a listed level node that gets a pointer (TutorialPlayBStageSystem).
 */
using Entitas;
using Entitas.CodeGenerator;

[World, CustomPrefix("has")]
public class LevelNodePointComponent : IComponent
{
}
