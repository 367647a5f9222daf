/*
 * A field-less marker component in the world pool; its presence is its only data.
 */
using Entitas;

[WorldAttribute]
public class MissionRetainedComponent : IComponent
{
}
