/*
 * Requests that a companion speak a given dialog line.
 */
using Entitas;
using Entitas.CodeGenerator;
using Entitas.CodeGenerator.Attributes;

[Core]
public class ShowCompanionSpeechLineComponent : IComponent {
    public CompanionType speaker;
    public CompanionDialogLine dialogLine;
}
