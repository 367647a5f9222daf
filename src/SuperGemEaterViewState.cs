/// <summary>
/// Visual states of a super gem eater. Numbering starts at 1, so the default value zero matches no
/// member.
/// </summary>
public enum SuperGemEaterViewState
{
	Idle = 1,
	OccupiedByItemLover,
	OccupiedByBandit,
	Caged
}
