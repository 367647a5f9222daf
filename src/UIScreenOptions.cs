/// <summary>
/// Options for a loaded screen: the default lifetime, or kept alive across scene loads.
/// </summary>
public enum UIScreenOptions
{
	Default,
	DontDestroyOnLoad
}
