/*
 * The companions the player has unlocked, kept in step with the player state by CompanionsSystem.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator;

[Meta, SingleEntity]
public class CompanionsComponent : IComponent
{
	public List<CompanionType> list;
}
