/*
 * Flag marked single-entity, so it is read and set as a pool-level flag.
 */
using Entitas;
using UnityEngine.Scripting;

[Core]
[Entitas.CodeGenerator.SingleEntity]
public class BossChildSpawnedComponent : IComponent {
}
