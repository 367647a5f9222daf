/// <summary>
/// Four grid directions plus None, which is the zero default.
/// </summary>
public enum Direction
{
	None,
	Up,
	Right,
	Down,
	Left
}
