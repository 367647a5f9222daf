/*
 * A cage's view: a piece with health that a boss can throw onto the board.
 */
using UnityEngine;

public interface ICageController : IDamagableControllerOLD, IInitWithHealthController, IPieceController
{
    void SpawnFromBoss(Vector3 fromPos, int health);
}
