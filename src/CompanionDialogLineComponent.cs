/*
 * Holds the dialog line currently shown. As a SingleEntity component, at most one entity in the
 * Core pool carries it, and TutorialSystem sets, keeps or removes it.
 */
using Entitas;
using Entitas.CodeGenerator;
using Entitas.CodeGenerator.Attributes;
using UnityEngine;

[Core][SingleEntity]
public class CompanionDialogLineComponent : IComponent {
    public CompanionDialogLine line;
}
