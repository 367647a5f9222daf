/*
 * Declares a single-entity world component that holds a queue of world map animation states.
 */
using System.Collections.Generic;
using DesignData;
using Entitas;
using Entitas.CodeGenerator;
using Substance.Game;
using UnityEngine;
using Alsanor.MissionSystem;
using Alsanor.Storage;

[WorldAttribute, SingleEntity]
public class WorldMapAnimationStateComponent : IComponent
{
    public Queue<WorldMapAnimationState> queue;
}
