/*
 * Boss piece view that combines anticipation, old-style damage, health initialisation and piece
 * control, and also spawns and registers child pieces.
 */
using UnityEngine;

public interface IBossController : IAnticipationController, IDamagableControllerOLD, IInitWithHealthController, IPieceController
{
    void SpawnChild(int health, int initialHealth);
    void RegisterChildToSpwan(Entitas.Entity entity, BossType type);
}
