/*
 * Spawn details that AnimateOilViewSystem reads when oil appears from the boss.
 */
using Entitas;

[Core]
public class OilSpawnedByBossComponent : IComponent {
    public IntVector2 spawnToDirection;
    public bool isTranformed;
    public bool isPrimary;
}
