/*
 * Meta-pool flag component whose generated accessors use the prefix "should".
 */
using Entitas;
using Entitas.CodeGenerator;

[Meta, CustomPrefix("should")]
public class FadeOutMusicComponent : IComponent {}
