/*
 * Keeps one GameBoardElementHealth value, serialized and visible in the Inspector.
 */
using UnityEngine;

public class LevelEditorHealth : MonoBehaviour
{
    public GameBoardElementHealth health;
}
