/// <summary>
/// Animator hooks for a piece: trickling start and end, and a directional hint.
/// </summary>
public interface IBasePieceAnimatorViewController
{
    void TricklingStart();
    void TricklingEnd();
    void Hint(Direction direction);
}
