/// <summary>
/// How a round ended: won, out of moves, quit, or no move possible.
/// </summary>
public enum Outcome
{
    Won,
    OutOfMoves,
    QuitAfterFirstMove,
    QuitBeforeFirstMove,
    NoMovePossible
}
