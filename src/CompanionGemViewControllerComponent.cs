/*
 * Links an entity to the view controller whose game object hover animations move.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGenerator;

[Core]
public class CompanionGemViewControllerComponent : IComponent
{
    public ICompanionGemController viewController;
}
