/// <summary>
/// Identifies one of the three worlds. Values run from 0 to 2 in declared order.
/// </summary>
public enum WorldId
{
	world_1,
	world_2,
	world_3
}
