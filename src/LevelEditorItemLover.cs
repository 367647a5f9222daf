/*
 * An empty component class with no fields, methods or Unity callbacks.
 */
using UnityEngine;

public class LevelEditorItemLover : MonoBehaviour
{
}
