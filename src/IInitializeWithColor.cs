/// <summary>
/// Initialises an object from a color given as an integer.
/// </summary>
public interface IInitializeWithColor
{
    void InitializeWithColor(int color);
}
