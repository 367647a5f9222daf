/*
 * Single world component describing the map pointer: the target button, offset, size, fade time
 * and interaction flags, which WorldPointerSystem applies.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[World, SingleEntity]
public class WorldPointerComponent : IComponent {
    public WorldNodeButton worldNodeButton;
    public Vector2 offset;
    public Vector2 size;
    public float fadeTime;
    public bool fadeOutOnInteraction;
    public bool blockInteraction;
}
