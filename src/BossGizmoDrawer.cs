/*
 * Has no fields or methods, so it exists only as a component type.
 */
using UnityEngine;

public class BossGizmoDrawer : MonoBehaviour
{
}
