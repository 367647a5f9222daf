/*
 * Flag set on every oil piece created from the oil definition.
 */
using Entitas;

[Core]
public class OilComponent : IComponent {}
