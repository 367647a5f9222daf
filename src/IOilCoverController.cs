/*
 * The view of an oil cover: a piece with health.
 */
public interface IOilCoverController : IDamagableControllerOLD, IInitWithHealthController, IPieceController
{
}
