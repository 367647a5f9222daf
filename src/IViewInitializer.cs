/*
 * Initialises a core-game view for an entity when HandlesType accepts the type; Entitas attributes
 * name it ViewInitializerComponent.
 */
using System;
using Entitas;
using Entitas.CodeGenerator;

[Core, CustomComponentName("ViewInitializerComponent")]
public interface IViewInitializer
{
    bool HandlesType(Type type);
    void InitializeView(Entity entity, Pool pool, ICoreGameViewController viewController);
}
