/*
 * GameObject of an emphasis sprite, which EmphasizeClearSystem fades out and destroys.
 */
using Entitas;
using UnityEngine;

[Core]
public class EmphasizedSpriteComponent : IComponent
{
    public GameObject gameObject;
}
