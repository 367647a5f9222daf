/// <summary>
/// Chooses what happens when a cue is requested while the same one is already playing: skip the new
/// one, stop the earlier one, or play both.
/// </summary>
public enum SoundEffectOverride
{
	IgnoreIfAlreadyPlaying,
	CancelSame,
	Overlap
}
