/*
 * Describes a camera focus request on a node button, with zoom, focus time and extra options.
 */
using Entitas;
using Entitas.CodeGenerator;

[World, SingleEntity]
public class CameraFocusComponent : IComponent
{
    public WorldNodeButton worldNodeButton;
    public float zoom;
    public float focusTime;
    public CameraFocusOptions options;
}

public class CameraFocusOptions
{
    public bool blockInput;
    public UnityEngine.Vector2 offset;
    public float closeUp;
    /// <summary>
    /// Defaults to true, so the timer node popup shows unless turned off.
    /// </summary>
    public bool showTimerNodePopup = true;
    public bool showLevelInfoPopup;
    public GameSessionSourceEvent gameSessionSourceEvent;
}
