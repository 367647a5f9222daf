/*
 * Entitas component whose only data is one IViewInitializer value.
 */
using Entitas;
using Entitas.CodeGenerator;

public class ViewInitializerComponent : IComponent
{
    public IViewInitializer value;
} 
