/*
 * Set once when a level ends, with how it ended.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core, SingleEntity]
public class GameOverComponent : IComponent
{
	public Outcome outcome;
}
