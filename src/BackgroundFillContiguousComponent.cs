/*
 * Marker component for the Core pool; its generated flag accessor uses the has prefix instead of
 * is.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core, CustomPrefix("has")]
public class BackgroundFillContiguousComponent : IComponent {
}
