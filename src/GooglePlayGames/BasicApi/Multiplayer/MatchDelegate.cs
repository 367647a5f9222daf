/*
 * Handler for a turn-based match, with a flag for automatic launch.
 */
namespace GooglePlayGames.BasicApi.Multiplayer {
	public delegate void MatchDelegate (TurnBasedMatch match, bool shouldAutoLaunch);
}
