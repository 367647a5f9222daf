/*
 * Core component with no fields, so it acts only as a flag on an entity.
 */
using Entitas;
using Entitas.CodeGenerator;


[Core]
public class BanditViewControllerInfoComponent : IComponent
{
}
