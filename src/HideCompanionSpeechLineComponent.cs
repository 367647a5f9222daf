/*
 * Flag component; creating an entity with it asks for the companion speech line to be hidden.
 */
using Entitas;
using Entitas.CodeGenerator;
using Entitas.CodeGenerator.Attributes;

[Core]
public class HideCompanionSpeechLineComponent : IComponent {}
