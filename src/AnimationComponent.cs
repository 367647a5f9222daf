/*
 * Single-entity queue in which each inner list is one round, played in list order.
 */
using System.Collections.Generic;
using Entitas;

[Core, Entitas.CodeGenerator.SingleEntity]
public class AnimationComponent : IComponent
{
    public List<List<ITweenAnimation>> animations;
}
