/// <summary>
/// Steps of the world map animation flow, listed from StartWorldMapAnimationFlow to
/// FinishWorldMapAnimationFlow. Each member's value follows its position, so reordering the members
/// renumbers them.
/// </summary>
public enum WorldMapAnimationState
{
	StartWorldMapAnimationFlow,
	WaitTillLoadingScreenHidden,
	ShowGameWonPopup,
	ShowLevelNodeWonAnimation,
	ShowBossAnimation,
	AnimateRewards,
	ShowUpgradeHabitatFirstTime,
	FocusFinishedWorldNodeWithItem,
	FocusUnlockedWorldNodeWithHighestPriority,
	ShowWorldNodesUnlockAnimation,
	TriggerFocusedMission,
	ShowMissionSlider,
	ShowWorldUnlockReminderPopup,
	ShowLevelInfoPopup,
	CleanUpGameSession,
	FinishWorldMapAnimationFlow
}
