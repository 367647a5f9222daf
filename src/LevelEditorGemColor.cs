/*
 * Stores a GemColor as a serialized field that can be edited in the Inspector.
 */
using UnityEngine;

public class LevelEditorGemColor : MonoBehaviour
{
    public GemColor color;
}
