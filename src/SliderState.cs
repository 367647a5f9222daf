/// <summary>
/// Two settled positions of a slider, as opposed to the moving Closing and Opening states in
/// SliderTransitionState.
/// </summary>
public enum SliderState
{
	Close,
	Open
}
