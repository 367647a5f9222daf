/*
 * Draws one green horizontal line for each room divider of the assigned level. Each line spans all
 * columns plus an extra half unit on each side, and the previous gizmo color is restored
 * afterwards.
 */
using UnityEngine;

public class RoomDividerGizmoDrawer : MonoBehaviour
{
    [HideInInspector]
    public Level level;

    private void OnDrawGizmos()
    {
        if (level != null && level.roomDividers != null)
        {
            Color col = Gizmos.color;

            foreach (int divider in level.roomDividers)
            {
                Gizmos.color = Color.green;
                Vector3 from = transform.position;
                Vector3 to = transform.position;

                float extraLength = 0.5f;

                float yOffset = -0.5f;

                // Divider 3 on an 8-column level gives y 2.5, with x running from -1 to 8.
                from.y = (to.y = (divider + yOffset));
                from.x = (-0.5f - extraLength);
                to.x = (level.columns - 0.5f + extraLength);

                Gizmos.DrawLine(from, to);
            }

            Gizmos.color = col;
        }
    }
}
