/*
 * Super gem trail spawned between two points and colored by an integer.
 */
using UnityEngine;

public interface ISuperGemTrailController
{
	void SetColor(int color);
	void Spawn(Vector3 from, Vector3 to);
}
