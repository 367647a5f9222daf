/// <summary>
/// Boss positions on the world map. Position1 is 0 and Position2 is 1, but Finished is set to 3, so
/// the value 2 matches no member.
/// </summary>
public enum WorldMapBossState
{
	Position1,
	Position2,
	Finished = 3
}
