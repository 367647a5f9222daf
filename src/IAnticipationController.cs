/// <summary>
/// Controller that reacts to anticipation through a single HandleAnticipation call.
/// </summary>
public interface IAnticipationController
{
    void HandleAnticipation();
}
