/*
 * Single meta-pool flag component whose presence marks cheat mode as on.
 */
using Entitas;
using Entitas.CodeGenerator;

[Meta, SingleEntity]
public class CheatModeComponent : IComponent {}
