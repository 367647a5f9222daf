/// <summary>
/// Initialises an object from a health value given as an integer.
/// </summary>
public interface IInitializeWithHealth
{
    void InitializeWithHealth(int health);
}
