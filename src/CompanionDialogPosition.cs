/// <summary>
/// Where a companion dialog is placed: in world space or as a screen overlay.
/// </summary>
public enum CompanionDialogPosition
{
    Worldspace,
    ScreenOverlay
}
