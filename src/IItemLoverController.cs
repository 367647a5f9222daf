/*
 * Item lover piece view that spawns from a boss position, either onto a host or not. It can then
 * idle on the host, move, or jump on, in place, or off.
 */
using UnityEngine;

public interface IItemLoverController : IAnticipationController, IDamagableControllerOLD, IInitWithHealthController, IPieceController
{
	void SpawnFromBoss(Vector3 fromPos, bool spawnOnHost);
	void IdleOnHost();
	void Move(string direction);
	void JumpOn();
	void Jump();
	void JumpOff();
	void SetSortingLayer(string layerName);
}
