/*
 * Single world component holding the spawned pointer controller.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[World, SingleEntity]
public class WorldPointerLinkComponent : IComponent {
    public WorldPointerController instance;
}
