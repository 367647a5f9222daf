/*
 * Single world-pool entity holding the camera zoom and the UI scale.
 */
using Entitas;
using Entitas.CodeGenerator;

[World, SingleEntity]
public class CameraScaleComponent : IComponent
{
    public float zoom;
    public float uiScale;
}
