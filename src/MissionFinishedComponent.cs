/*
 * A field-less marker; SaveFinishedMissionSystem reacts when it joins a Mission component.
 */
using Entitas;

[WorldAttribute]
public class MissionFinishedComponent : IComponent
{
}
