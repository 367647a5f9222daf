/*
 * A movable blocker's view: a piece with health that item lovers jump on.
 */
public interface IMovableBlockerController : IDamagableControllerOLD, IHostControllerOLD, IInitWithHealthController, IPieceController
{
}
