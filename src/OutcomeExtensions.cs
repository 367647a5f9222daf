/*
 * The round outcome as the tracking backend names it at the end of a round: a win, a loss (out of
 * moves, or no move left), or a quit, told apart by whether the player had moved.
 */
public static class OutcomeExtensions
{
	public static string ToSBSOutcome(this Outcome outcome)
	{
		switch (outcome)
		{
			case Outcome.Won:
				return "win";
			case Outcome.OutOfMoves:
			case Outcome.NoMovePossible:
				return "lose";
			case Outcome.QuitAfterFirstMove:
				return "quit";
			case Outcome.QuitBeforeFirstMove:
				return "abort";
			default:
				return outcome.ToString().ToLowerInvariant();
		}
	}
}
