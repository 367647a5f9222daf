/*
 * A gem's view: a piece that can carry a companion gem and switches to its open sprite when its
 * animation says so.
 */
public interface IGemController : ICompanionGemHostController, ISpriteChangeController, IPieceController
{
}
