/// <summary>
/// Controller that is initialised with a starting health value.
/// </summary>
public interface IInitWithHealthController
{
    void Init(int health);
}
