/*
 * Maps a board camera position to a transform position; (4.5, 4.5) with offset (0, 1, -10) gives
 * (4, 5, -10).
 */
using UnityEngine;

public static class CameraPosition {

	public static Vector3 PIVOT_OFFSET = (Vector2.one * -0.5f);

	public static Vector3 GetCameraTransformPosition(Vector2 newCameraPosition, Vector3 transformOffset)
    {
		return (Vector3)newCameraPosition + PIVOT_OFFSET + transformOffset;
    }

}
