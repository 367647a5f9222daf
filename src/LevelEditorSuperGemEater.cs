/*
 * Declares nothing, so the component carries neither data nor per-frame behaviour.
 */
using UnityEngine;

public class LevelEditorSuperGemEater : MonoBehaviour
{
}
