/*
 * Carries no data and is only an empty component type for GameObjects.
 */
using UnityEngine;

public class LevelEditorColorBlob : MonoBehaviour
{
}
