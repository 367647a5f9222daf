/// <summary>
/// Handles a sprite change through a single call.
/// </summary>
public interface ISpriteChange
{
    void HandleSpriteChange();
}
