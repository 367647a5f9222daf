/*
 * Marks a gem placed from the level's predefined fills; the level editor saves these as the prefill
 * string, not as board pieces.
 */
using Entitas;

[Core]
public class LevelEditorPrefillGemComponent : IComponent
{
}
