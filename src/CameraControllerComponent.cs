/*
 * Holds the world map camera controller on a single world-pool entity.
 */
using Entitas;
using Entitas.CodeGenerator;

[World, SingleEntity]
public class CameraControllerComponent : IComponent
{
    public WorldMapCameraController controller;
}
