/// <summary>
/// UIScreen subclass that adds no members of its own.
/// </summary>
public class WorldMapHUDButtonsController : UIScreen {
}
