/*
 * Single-entity Core component holding the pool's current array of possible moves.
 */
using Entitas;

[Core, Entitas.CodeGenerator.SingleEntity]
public class PossibleMovesComponent : IComponent {
  public PossibleMove[] moves;
}
