/// <summary>
/// Kinds of condition that gate an unlock on the world map, from an unlocked zone or a won level to
/// finished zone nodes.
/// </summary>
public enum UnlockConditionType
{
	UnlockedZone,
	LevelWon,
	AllZoneLevelsWon,
	AllZoneCompanionNodesFinished,
	AllZoneHabitatNodesFinishedOnce
}
