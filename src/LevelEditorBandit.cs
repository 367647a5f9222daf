/*
 * A member-less component, so adding it attaches no data or behaviour.
 */
using UnityEngine;

public class LevelEditorBandit : MonoBehaviour
{
}
