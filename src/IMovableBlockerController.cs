/*
 * A movable blocker's view: a piece with health that item lovers jump on, hidden while it waits to
 * trickle in.
 */
public interface IMovableBlockerController : IDamagableControllerOLD, IHostControllerOLD, IInitWithHealthController, IPieceController
{
    void Hide();
}
