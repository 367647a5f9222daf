/// <summary>
/// Steps of the gameplay state machine. Implicit values follow the declared order, from Initialize
/// at zero to Cleanup at fifteen.
/// </summary>
public enum State
{
	Initialize,
	ResolveAfterRoomChange,
	LastHurrah,
	ScoreBonus,
	WaitForInput,
	ResolveInput,
	CompanionAttack,
	ItemLover,
	ResolveItemLover,
	BossChildSpawn,
	RoundFeedback,
	Shuffle,
	ResolveShuffle,
	PlaceCompanionGems,
	DecreaseStun,
	Cleanup
}
