using UnityEngine;

/// <summary>
/// Chain attack trail spawned between two points and styled by the target's piece type.
/// </summary>
public interface ICompanionChainAttackTrailController
{
    void Spawn(Vector3 from, Vector3 to);
	void SetTargetType(PieceType type);
}
