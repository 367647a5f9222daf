/*
 * Flag component; the "has" prefix makes its generated accessor read hasCustomDespawnAnimation.
 */
using Entitas;

[Core, Entitas.CodeGenerator.CustomPrefix("has")]
public class CustomDespawnAnimationComponent : IComponent
{
}
