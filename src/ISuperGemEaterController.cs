/// <summary>
/// Super gem eater piece view with anticipation, damage and older host jumps. It is initialised
/// with a view state and health, moves, eats a target object, and shows its collected super gem
/// count.
/// </summary>
public interface ISuperGemEaterController : IAnticipationController, IDamagableController, IHostControllerOLD, IPieceController
{
	void SetSortingLayer(string layerName);
    void Init(SuperGemEaterViewState state, int health);
    void SetState(SuperGemEaterViewState state);
    void Move(string direction);
    void Eat(UnityEngine.GameObject target);
    void SetSuperGemsCollected(int count);
}
