/*
 * Core component with no fields, used purely as a presence flag.
 */
using Entitas;
using Entitas.CodeGenerator;


[Core]
public class CageViewControllerInfoComponent : IComponent
{
}
