/*
 * The view of a bring-down piece, which opens when it reaches the bottom.
 */
public interface IBringdownPieceController : IPieceController
{
}
