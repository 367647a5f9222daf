/*
 * Current camera position in board units and its position before the last move.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGenerator;

[Core, SingleEntity]
public class CameraComponent : IComponent
{
    public Vector2 position;
    public Vector2 oldPosition;
}
