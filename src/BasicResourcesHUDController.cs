/// <summary>
/// Empty UIScreen subclass that adds no members or behaviour of its own.
/// </summary>
public class BasicResourcesHUDController : UIScreen
{
}
