/// <summary>
/// Direction of a slider while it moves, paired with SliderState for its two settled ends.
/// </summary>
public enum SliderTransitionState
{
	Closing,
	Opening
}
