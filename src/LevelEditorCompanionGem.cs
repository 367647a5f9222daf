/*
 * Holds one serialized CompanionFamily value for the GameObject it sits on.
 */
using UnityEngine;

public class LevelEditorCompanionGem : MonoBehaviour
{
    public CompanionFamily companionFamily;
}
