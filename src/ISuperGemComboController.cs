/*
 * The view of a last-hurrah combo supergem, which flies onto the board from the top-left corner of
 * the screen and lands on the gem it replaces.
 */
public interface ISuperGemComboController : IPieceController
{
}
