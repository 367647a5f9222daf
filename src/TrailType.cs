/// <summary>
/// Kinds of trail effect drawn on the board: one for line removers and one for color removers.
/// </summary>
public enum TrailType
{
	LineRemover,
	ColorRemover
}
