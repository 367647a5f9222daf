/// <summary>
/// Damageable color blob piece with host states, whose color is set as an integer.
/// </summary>
public interface IColorBlobController : IDamagableController, IHostController, IPieceController
{
    void SetColor(int color);
}
