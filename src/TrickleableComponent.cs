/*
 * Flag component marking an entity that can trickle.
 */
using Entitas;
using Entitas.CodeGenerator;
using Entitas.CodeGenerator.Attributes;

[Core]
public class TrickleableComponent : IComponent { }
