/*
 * Records the boss type that spawned an entity; the boss child spawners set it.
 */
using Entitas;

[Core]
public class SpawnedByBossComponent : IComponent {
  public BossType bossId;
}
