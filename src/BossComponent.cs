/*
 * Holds a boss's type, its child spawn move interval, and childHealth.
 */
using Entitas;
using UnityEngine.Scripting;

[Core]
public class BossComponent : IComponent {
    public BossType id;
    public int childSpawnInterval;
    public int childHealth;
}
