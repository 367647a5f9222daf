/// <summary>
/// Sets how a spline walker treats the end of the spline: stop, wrap back to the start, or reverse
/// direction.
/// </summary>
public enum SplineWalkerMode
{
	Once,
	Loop,
	PingPong
}
