/*
 * Pool-wide offset added to the camera transform, set by InitCameraSystem.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGenerator;

[SingleEntity, Core]
public class CameraTransformOffsetComponent : IComponent
{
    public Vector3 value;
}
