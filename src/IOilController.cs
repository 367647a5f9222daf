/*
 * Oil piece view: a damageable host with health that grows in a direction and spawns from a boss
 * as either a primary or a secondary piece.
 */
using UnityEngine;

public interface IOilController : IDamagableController, IHostController, IInitWithHealthController, IPieceController
{
    void Grow(string direction);
    void SpawnSecondaryFromBoss(bool isTransformed, IntVector2 direction);
    void SpawnPrimaryFromBoss(bool isTransformed, Vector3 from);
}
