/*
 * A frosting's view: a piece with health.
 */
public interface IFrostingController : IDamagableControllerOLD, IInitWithHealthController, IPieceController
{
}
