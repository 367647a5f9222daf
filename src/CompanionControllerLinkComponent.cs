/*
 * Pool-wide link to the on-board companion controller.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core, SingleEntity]
public class CompanionControllerLinkComponent : IComponent
{
    public IOnBoardCompanionController controller;
}
