using Entitas;
using UnityEngine;

[World, SingleEntity]
public class WorldPointerLinkComponent : IComponent {
    public WorldPointerController instance;
}
