/*
 * A cage's view: a piece with health that a boss can throw onto the board.
 */
public interface ICageController : IDamagableControllerOLD, IInitWithHealthController, IPieceController
{
}
