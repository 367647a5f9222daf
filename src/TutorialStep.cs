/// <summary>
/// Describes what the tutorial shows at one move number: emphasised possible moves, an optional
/// mandatory swap and its annotation, and a companion line, which starts as an empty line object.
/// MandatoryMove is the pair of cells for that required swap.
/// </summary>
public class TutorialStep {
	public int numberOfMove;
	public bool emphasizePossibleMoves;
	public MandatoryMove mandatoryMove;
	public bool annotateMandatoryMove;
    public CompanionDialogLine companionLine = new CompanionDialogLine();
}

public class MandatoryMove
{
    public IntVector2 from;
    public IntVector2 to;
    public MandatoryMove(IntVector2 from, IntVector2 to)
    {
        this.from = from;
        this.to = to;
    }
}
