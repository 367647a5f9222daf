/// <summary>
/// Piece that can carry a companion gem, expose it, and charge.
/// </summary>
public interface ICompanionGemHostController
{
	void ApplyCompanionGem (ICompanionGemController companionGem);

	ICompanionGemController companionGemController { get; }

    void Charge();
}
