/// <summary>
/// Names the two kinds of sliding panel, one for missions and one for companions.
/// </summary>
public enum SliderCategory
{
	Missions,
	Companions
}
