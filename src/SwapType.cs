/// <summary>
/// Outcome kinds of a player swap: Swap, InvalidSwap or MergeSwap.
/// </summary>
public enum SwapType
{
	Swap,
	InvalidSwap,
	MergeSwap
}
