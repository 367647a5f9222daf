/*
 * Core component storing a definition's symbol character and the layer it belongs to.
 */
using Entitas;

[Core]
public class DefinitionSymbolComponent : IComponent {
  public char symbol;
  public DefinitionLayer definitionLayer;
}
