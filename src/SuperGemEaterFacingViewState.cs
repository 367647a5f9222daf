/// <summary>
/// Which way the super gem eater's view faces, left or right.
/// </summary>
public enum SuperGemEaterFacingViewState
{
	Left,
	Right
}
