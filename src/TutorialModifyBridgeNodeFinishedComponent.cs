/*
 * Entitas component whose only data is one TutorialModifyBridgeNodeFinished value.
 */
using Entitas;
using Entitas.CodeGenerator;

public class TutorialModifyBridgeNodeFinishedComponent : IComponent
{
    public TutorialModifyBridgeNodeFinished value;
}
