/*
 * Pool-wide flag that OutOfMovesSystem sets once no moves remain.
 */
using Entitas;

[Core, Entitas.CodeGenerator.SingleEntity]
public class OutOfMovesComponent : IComponent {}
