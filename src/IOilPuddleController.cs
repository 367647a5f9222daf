/*
 * The view of an oil puddle: a piece with health.
 */
public interface IOilPuddleController : IDamagableControllerOLD, IInitWithHealthController, IPieceController
{
}
