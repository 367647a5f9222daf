using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[WorldAttribute, SingleEntity]
public class WorldMapAnimationStateComponent : IComponent
{
    public Queue<WorldMapAnimationState> queue;
}
