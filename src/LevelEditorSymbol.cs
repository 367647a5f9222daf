/*
 * Pairs a symbol char with a DefinitionLayer, and the brushes controller checks for it.
 */
using UnityEngine;

public class LevelEditorSymbol : MonoBehaviour
{
    public char symbol;
    public DefinitionLayer layer;
}
